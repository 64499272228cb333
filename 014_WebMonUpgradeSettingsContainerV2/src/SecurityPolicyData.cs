/*
 * Security policy that adds to BasePolicyData per-FileType and custom content-type rules, plus
 * three flags choosing which scanning engines are used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class SecurityPolicyData : BasePolicyData
    {
        [DataMember]
        public IEnumerable<SecurityPolicyEntity> EntityPolicyList;
        [DataMember]
        public IEnumerable<CustomSecurityPolicyEntity> CustomEntityPolicyList;
        [DataMember]
        public Boolean UseBitDefender;
        [DataMember]
        public Boolean UseKaspersky;
        [DataMember]
        public Boolean UseVipre;
    }
}
