/*
 * Auto-update options for the engine: an enable switch, whether successful updates trigger a
 * notification, and an integer check interval.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EngineAutoUpdateSettings
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public bool NotifySuccessfullUpdates;

        [DataMember]
        public int CheckInterval;

        /// <summary>
        /// Produces a summary such as "Enabled: True, NotifySuccessfullUpdates: False,
        /// CheckInterval: 60".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Enabled: {0}, NotifySuccessfullUpdates: {1}, CheckInterval: {2}", Enabled, NotifySuccessfullUpdates, CheckInterval);
        }
    }
}
