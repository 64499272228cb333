namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Provides the network configurations supported by WebMonitor
    /// </summary>
    public enum NetworkConfiguration
    {
        /// <summary>
        /// Simple proxy mode - selected when 0.0.0.0 is used as the external interface
        /// </summary>
        SimpleProxy = 0,
        /// <summary>
        /// Gateway mode - the computer acts as a gateway
        /// </summary>
        GatewayMode = 1,
    }
}
