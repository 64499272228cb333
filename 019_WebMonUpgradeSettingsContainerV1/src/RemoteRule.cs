/*
 * Data contract for a remote policy rule. It extends GenericRule with a list of Windows identity
 * filters as Source and a 64-bit Version, and SettingsContainer writes lists of these to
 * RemoteRules.xml.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteRule : GenericRule
    {
        [DataMember]
        public List<WindowsIdentityFilter> Source { set; get; }
        [DataMember]
        public long Version { get; set; }

    }
}
