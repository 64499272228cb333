/*
 * Data contract for one authorization rule. It holds a Guid identity, a name and an enabled flag,
 * the Windows accounts the rule applies to, the accounts whose data they may view, and the
 * AuthorizationAccess level granted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationRuleSettings
    {
        #region -   Public Properties   -
        [DataMember]
        public Guid Id { get; set; }
        
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Enabled { get; set; }
        

        [DataMember]
        public IEnumerable<WindowsAccount> ApplyTo { get; set; }
        
        /// <summary>
        /// These are separate account lists: ApplyTo names who receives the rule, and this one
        /// names whose data they see.
        /// </summary>
        [DataMember]
        public IEnumerable<WindowsAccount> ViewDataFor { get; set; }
        
        [DataMember]
        public AuthorizationAccess AuthorizationAccess { get; set; }
        #endregion
    }
}
