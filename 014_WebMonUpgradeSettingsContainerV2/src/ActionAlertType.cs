namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines action alert types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionAlertType  
    {
        /// <summary>
        /// Blocked categories.
        /// </summary>
        [EnumMember]
        BlockedCategoriesAlertSettings,

        /// <summary>
        /// Accessed categories.
        /// </summary>
        [EnumMember]
        AccessedCategoriesAlertSettings,

        /// <summary>
        /// Warned and proceeded anyway.
        /// </summary>
        [EnumMember]
        WarnedAndProceededAnywayAlertSettings,

        /// <summary>
        /// Bandwith.
        /// </summary>
        [EnumMember]
        BandwithAlertSettings,

        /// <summary>
        /// Bandwith per categories.
        /// </summary>
        [EnumMember]
        BandwithCategoriesAlertSettings,

        /// <summary>
        /// Bandwith per content.
        /// </summary>
        [EnumMember]
        BandwithContentTypesAlertSettings,

        /// <summary>
        /// Security
        /// </summary>
        [EnumMember]
        SecurityAlertSettings
    }
}
