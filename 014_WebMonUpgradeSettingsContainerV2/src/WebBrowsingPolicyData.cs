/*
 * Browsing limits policy that adds to BasePolicyData a time limit and a download quota, the sites
 * and categories they cover, and the websites excluded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebBrowsingPolicyData : BasePolicyData
    {
        [DataMember]
        public BrowsingPolicyFilterData BrowsingFilter;
        [DataMember]
        public BrowsingPolicyDownloadData DownloadingFilter;
        [DataMember]
        public IEnumerable<String> LimitedSites;
        /// <summary>
        /// Categories here are full Category objects, while LimitedSites and ExcludedWebsites are
        /// plain strings.
        /// </summary>
        [DataMember]
        public IEnumerable<Category> LimitedCategories;
        [DataMember]
        public IEnumerable<String> ExcludedWebsites;
    }
}
