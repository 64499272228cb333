/*
 * Data contract with one flag for enabling safe search; SearchTermsSettingsData holds it as
 * SafeSearchSettings.
 */
namespace WebMon.Upgrade.SettingsContainerV11
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SafeSearchSettingsData
    {
        [DataMember]
        public bool IsSafeSearchEnabled { get; set; }
    }
}
