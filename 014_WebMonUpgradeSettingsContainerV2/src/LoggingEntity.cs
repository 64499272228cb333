/*
 * Names an entity and tags it with a LoggingEntityType, so that lists of these can hold entities
 * of different kinds.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class LoggingEntity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public LoggingEntityType LoggingEntityType { get; set; }
    }
}
