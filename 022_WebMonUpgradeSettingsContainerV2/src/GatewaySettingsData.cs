using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Data passed between client and server for the gateway mode settings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class GatewaySettingsData
    {
        /// <summary>
        /// Determines if gateway mode is used
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Incoming interface
        /// </summary>
        [DataMember]
        public string IncomingInterface { get; set; }

        /// <summary>
        /// Outgoing interface
        /// </summary>
        [DataMember]
        public string OutgoingInterface { get; set; }

        /// <summary>
        /// Interceptor DLL
        /// </summary>
        [DataMember]
        public string InterceptorDll { get; set; }

        /// <summary>
        /// Returns if the gateway mode is enabled.
        /// If it is, it lists the incoming interface, outgoing interface and the interceptor's DLL path.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"Gateway. Enabled : {Enabled}, Incoming Interface: {IncomingInterface}, Outgoing Interface: {OutgoingInterface}, Interceptor Dll: {InterceptorDll}";
        }
    }
}
