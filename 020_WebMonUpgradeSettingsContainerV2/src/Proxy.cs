/*
 * Declares three integer-backed enums marked as data contracts, so their values can pass through
 * the data contract serializer under one shared contract namespace.
 */
namespace WebMon.Upgrade.SettingsContainerV2016
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Both sides must use the same contract namespace, or deserialization will not match this
    /// type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum WPADIPAddressType : int {
        
        /// <summary>
        /// An EnumMember with no Value is written by its member name, so renaming DNS or DHCP
        /// changes the serialized form.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DNS = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DHCP = 1,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum WPADListeningType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishIP = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishHostName = 1,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum WebMonVersionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standalone = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISA2006 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TMG = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StandaloneX64 = 3,
        
        /// <summary>
        /// Each new member needs its own EnumMember attribute, because the serializer rejects enum
        /// values that lack one.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllVersions = 4,
    }
}
