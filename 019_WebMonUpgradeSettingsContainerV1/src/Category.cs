/*
 * Data contract for one category: its numeric ID, a second value BcValue, its name, and the
 * CategoryType it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Category
    {
        [DataMember]
        public int ID;

        [DataMember]
        public int BcValue;

        [DataMember]
        public string Name;

        [DataMember]
        public CategoryType Type;
    }
}
