/*
 * Base data contract shared by policies: a Guid ID, default and active flags, a name and
 * description, the users the policy applies to and the notification sent to its violator. Derived
 * types such as ApplicationPolicy add their own members and equality on top of these fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BasePolicyData 
    {
        /// <summary>
        /// Guid.Empty until an ID is assigned. ApplicationPolicy uses this field in both Equals and
        /// GetHashCode.
        /// </summary>
        [DataMember]
        public Guid ID = System.Guid.Empty;
		
        [DataMember]
        public bool IsDefault = false;
        
        [DataMember]
        public bool IsActive = false;
        
        [DataMember]
        public string Name;

        [DataMember]
        public string Description;

        /// <summary>
        /// Null by default rather than an empty sequence.
        /// </summary>
        [DataMember]
        public IEnumerable<UserEntity> Users = null;

        /// <summary>
        /// Define notification data for the violator of this policy
        /// </summary>
        [DataMember]
        public PolicyViolationNotificationData PolicyViolationNotification;
    }
}
