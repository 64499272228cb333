/*
 * Lists the IDs a report filter matches on, all kept as strings. It also holds an action, an
 * optional policy type and bandwidth limits. Data written later may add file type names, groups
 * and a security type.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Usings

        using System;
        using System.Collections.Generic;
        using System.Runtime.Serialization;
        
    #endregion
    
    /// <summary>
    /// Class.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicDataFilter 
    {
        #region Properties

        [DataMember]
        public IList<string> UserIds;
        
        [DataMember]
        public IList<string> WebCategoryIds;
        
        [DataMember]
        public IList<string> DomainIds;

        [DataMember]
        public IList<string> SiteIds;

        [DataMember]
        public IList<string> PolicyIds;
        
        [DataMember]
        public IList<string> AppCategoryIds;

        [DataMember]
        public IList<string> ApplicationIds;

        [DataMember]
        public ActionType Action;

        /// <summary>
        /// Nullable, so null means no policy type was stored, while Action always reads back a
        /// value.
        /// </summary>
        [DataMember]
        public PolicyType? PolicyType;

        [DataMember]
        public BandwidthConstraints BandwidthConstraints;

        /// <summary>
        /// OptionalField lets older data omit this field, and it then stays null.
        /// </summary>
        [DataMember]
        [OptionalField]
        public IList<string> FileTypeNames;

        /// <summary>
        /// User groups
        /// </summary>
        [OptionalField]
        [DataMember]
        public IList<string> Groups;

        [OptionalField]
        [DataMember]
        public SecurityType? SecurityType;

        #endregion
    }
}
