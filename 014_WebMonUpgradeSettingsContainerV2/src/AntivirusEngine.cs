namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Available kind of antivirus engines.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AntivirusEngine
    {
        /// <summary>
        /// Bitdefender engine.
        /// </summary>
        [EnumMember]
        BitDefender = 0,

        /// <summary>
        /// Kaspersky engine.
        /// </summary>
        [EnumMember]
        Kaspersky = 1,

        /// <summary>
        /// Vipre engine.
        /// </summary>
        [EnumMember]
        Vipre = 2
    }
}
