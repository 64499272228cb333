/*
 * Lists the machine's network adapters as NetworkDevice records with name, description and IPv4
 * addresses, leaving out loopback adapters and any adapter without an IPv4 address. MEF exports
 * one shared instance as INetworkDevicesManager, and each call queries the adapters afresh and
 * keeps no state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using WebMon.Common;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.Net
{
    [Export(typeof(INetworkDevicesManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class BuiltInDeviceResolver : INetworkDevicesManager
    {
        public IEnumerable<NetworkDevice> GetNetworkDevices()
        {
            List<NetworkDevice> devices = new List<NetworkDevice>();

            var interfaces = NetworkInterface.GetAllNetworkInterfaces();

            for (int devIdx=0; devIdx<interfaces.Length;++devIdx)
            {
                var foundInterface = interfaces[devIdx];
                NetworkDevice newDevice = ConvertInterfaceInformation(foundInterface);

                // Every adapter is converted first so its IPv4 list can be counted; an adapter
                // with only IPv6 addresses gets an empty list and is dropped.
                if (foundInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && newDevice.DeviceIps.Count() > 0)
                {
                    devices.Add(newDevice);
                }
            }

            return devices;
        }

        private NetworkDevice ConvertInterfaceInformation(NetworkInterface builtInInterfaceInfo)
        {
            return new NetworkDevice
            {
                DeviceDescription = builtInInterfaceInfo.Description,
                DeviceIps = new List<string>(builtInInterfaceInfo.GetIPProperties().UnicastAddresses
                .Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork).Select(ip => ip.Address.ToString())),
                DeviceName = builtInInterfaceInfo.Name
            };
        }
    }
}
