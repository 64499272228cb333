/*
 * Summary of a policy with its ID, name, active and default flags, an integer Order and the
 * targeted users. Unlike the full policy contracts, it carries no rule lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PolicySettingsInformation
    {
        [DataMember]
        public Guid ID;

        [DataMember]
        public string Name;

        [DataMember]
        public bool IsActive;

        [DataMember]
        public bool IsDefault;

        [DataMember]
        public int Order;                

        [DataMember]        
        public IEnumerable<UserEntity> Users;
    }

}
