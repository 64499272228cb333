/*
 * Tells how the SMTP service is configured, as in NotificationsSettingsData.SmtpServiceName;
 * values are fixed explicitly from 0 to 3.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SmtpServiceName
    {
        [EnumMember] Google = 0,
        [EnumMember] Yahoo = 1,
        [EnumMember] Hotmail = 2,
        [EnumMember] Custom = 3,
    }
}
