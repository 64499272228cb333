/*
 * Names a category type by numeric ID. Category objects refer to one of these through their Type
 * field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CategoryType
    {
        [DataMember]
        public int ID;

        [DataMember]
        public string Name;

    }
}
