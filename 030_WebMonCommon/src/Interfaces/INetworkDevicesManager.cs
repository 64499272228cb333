/*
 * Contract for listing network devices as NetworkDevice items.
 */
using System.Collections.Generic;
using WebMon.Common.Data;

namespace WebMon.Common.Interfaces
{
    public interface INetworkDevicesManager
    {
        IEnumerable<NetworkDevice> GetNetworkDevices();
    }
}
