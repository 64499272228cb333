/*
 * Reputation filter settings made of an integer threshold index and a switch that turns blocking
 * on.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebGradeReputationData
    {
        [DataMember]
        public Int32 ThresholdIndex;
        [DataMember]
        public Boolean EnableBlocking;
    }
}
