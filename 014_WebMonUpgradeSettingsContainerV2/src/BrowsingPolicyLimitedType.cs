namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Browsing policy limited types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyLimitedType
    {
        /// <summary>
        /// Sites.
        /// </summary>
        [EnumMember]
        Sites,

        /// <summary>
        /// Categories.
        /// </summary>
        [EnumMember]
        Categories
    }
}
