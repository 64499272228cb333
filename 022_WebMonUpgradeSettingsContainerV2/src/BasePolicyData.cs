using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class describing a base policy.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BasePolicyData
    {
        /// <summary>
        /// Gets or sets the Policy ID.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid ID;

        /// <summary>
        /// Gets or sets a flag indicating whether a policy is the Default policy.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsDefault;

        /// <summary>
        /// Gets or sets a value indicating whether a policy is active or inactive.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsActive;

        /// <summary>
        /// Gets or sets the policy name.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Name;

        /// <summary>
        /// Gets or sets the policy description.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Description;

        /// <summary>
        /// Gets or sets the users to which the policy is applied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<UserEntity> Users;

        /// <summary>
        /// Gets or sets the PolicyViolationNotificationData.
        /// </summary>
        [DataMember(IsRequired = false)]
        public PolicyViolationNotificationData PolicyViolationNotification;
    }
}
