namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines action types.
    /// </summary>
    [System.FlagsAttribute]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionType : int
    {
        /// <summary>
        /// No action.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// Allowed.
        /// </summary>
        [EnumMember]
        Allowed = 1,

        /// <summary>
        /// Blocked
        /// </summary>
        [EnumMember]
        Blocked = 2,

        /// <summary>
        /// Limited.
        /// </summary>
        [EnumMember]
        Limited = 4,

        /// <summary>
        /// Warned.
        /// </summary>
        [EnumMember]
        Warned = 8,

        /// <summary>
        /// Warned before Accessing A Website.
        /// </summary>
        [EnumMember]
        WarnedAndContinue = 16,

        /// <summary>
        /// All actions
        /// </summary>
        [EnumMember]
        All = 32,

        /// <summary>
        /// All BLOCKED actions
        /// </summary>
        [EnumMember]
        AllBlocked = 64
    }
}
