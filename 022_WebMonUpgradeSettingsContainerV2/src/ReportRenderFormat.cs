/*
 * Output formats a report can be rendered to; None comes first, so it is value 0 and the default.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ReportRenderFormat
    {
        [EnumMember]
        None,
        [EnumMember]
        Excel,
        [EnumMember]
        PDF,
        [EnumMember]
        Word,
        [EnumMember]
        Image
    }
}
