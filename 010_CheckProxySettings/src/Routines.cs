using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace CheckProxySettings
{
    public class CheckProxy
    {
        /// <summary>The address asked for through the proxy under test.</summary>
        public static string TestUrl = "http://www.google.com/";

        protected static void LogInfo(string template, params object[] parameters)
        {
        }

        public static bool UpstreamProxyTesting(string ProxyName, int ProxyPort)
        {
            bool proxyResult = false;
            if (string.IsNullOrEmpty(ProxyName) || ProxyPort <= 0)
            {
                return false;
            }
            
            IPAddress targetIp = null;
            LogInfo("Checking ip for machine {0}", ProxyName);
            if (ProxyName[0] >= '0' && ProxyName[0] <= '9')
            {
                IPAddress.TryParse(ProxyName, out targetIp);
            }
            
            Socket socket = null;
            try
            {
                if (targetIp == null)
                {
                    foreach (IPAddress ipAddress in Dns.GetHostEntry(ProxyName).AddressList)
                    {
                        if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                        {
                            targetIp = ipAddress;
                            break;
                        }
                    }
                }
                
                if (targetIp == null)
                {
                    LogInfo("ERROR cannod find ip for machine {0}", ProxyName);
                    return false;
                }

                LogInfo("Ip for machine {0} is {1}", ProxyName, targetIp.ToString());
                
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint remote_LocalIp = new IPEndPoint(IPAddress.Parse("0.0.0.0"), 0);
                socket.Bind(remote_LocalIp);
                IPEndPoint socket_remote = new IPEndPoint(targetIp, ProxyPort);
                socket.Connect(socket_remote);
                socket.ReceiveTimeout = 5000;
                socket.LingerState = new LingerOption(false, 0);
                socket.NoDelay = false;
                
                string dataToSend = "GET " + TestUrl + " HTTP/1.1 \r\n" +
                    "Content-Type: text/html\r\n" +
                    "Content-Length: 0\r\n\r\n";

                Byte[] dataBuffer = Encoding.UTF8.GetBytes(dataToSend);
                socket.Send(dataBuffer);

                Byte[] readBytes = new Byte[4096];
                while (socket.Receive(readBytes) > 0)
                {
                    dataToSend = Encoding.UTF8.GetString(readBytes);
                    if (dataToSend[0] == 'H' && dataToSend[1] == 'T' && dataToSend[2] == 'T' && dataToSend[3] == 'P')
                    {
                        proxyResult = true;
                        break;
                    }
                }

                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex)
                {
                    LogInfo("ERROR checking chained proxy: {0}", ex.Message);
                }
                
                socket.Close();
            }
            catch (Exception ex)
            {
                LogInfo("Unexpected ERROR checking chained proxy: {0}", ex.Message);
                if (socket != null)
                {
                    socket.Close();
                }
                return false;
            }

            LogInfo("Return result: {0}", proxyResult);
            return proxyResult;
        }
    }

    public class CheckWPADServices
    {
        private static bool m_wpadOnLocalHost;

        /// <summary>The host name looked up for WPAD settings on DNS.</summary>
        public static string WpadHostName = "WPAD";
        /// <summary>Where the DHCP discover is sent, and the port it is sent from.</summary>
        public static IPEndPoint DhcpServerEndPoint = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 67);
        public static int DhcpClientPort = 68;

        protected static string GetWPADURLFromDHCPOffer(byte[] response)
        {
            string wpadUrl = "";
            if (response == null || response.Length < 243)
            {
                return wpadUrl;
            }

            // Is Start of "DHCP Offer" message
            if (response[0] != 2)
            {
                return wpadUrl;
            }

            int optionID = 0;
            int optionLength = 0;
            for (int counter = 240; counter < response.Length; counter++)
            {
                optionID = response[counter];
                switch (optionID)
                {
                    case 0:
                        continue;
                    case 255:
                        return wpadUrl;
                }

                if (counter + 1 >= response.Length)
                {
                    break;
                }

                optionLength = response[++counter];
                if (counter + optionLength >= response.Length)
                {
                    break;
                }

                if (optionID == 252) // WPAD URL
                {
                    Byte[] urlMessage = new Byte[optionLength];
                    for (int j = 1; j <= optionLength; j++)
                    {
                        urlMessage[j - 1] = response[counter + j];
                    }

                    wpadUrl = Encoding.UTF8.GetString(urlMessage);
                    return wpadUrl;
                }
                counter += optionLength;
            }
            return wpadUrl;
        }

        protected static bool IsHostLocal(IPAddress address)
        {
            try
            {
                foreach (NetworkInterface netInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    foreach (UnicastIPAddressInformation ipAddress in netInterface.GetIPProperties().UnicastAddresses)
                    {
                        if (ipAddress.Address.Equals(address))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected static bool IsWPADInfoLocalHost(string wpadInfo)
        {
            IPAddress[] ips = Dns.GetHostAddresses(Dns.GetHostName());
            Uri wpadUri;
            string wpadHost = Uri.TryCreate(wpadInfo.Trim('\0', ' '), UriKind.Absolute, out wpadUri) ? wpadUri.DnsSafeHost : wpadInfo;

            foreach (IPAddress ip in ips)
            {
                if (string.Equals(wpadHost, ip.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static string GetWPADService()
        {
            List<string> wpadInfos = new List<string>();
            StringBuilder result = new StringBuilder();
            result.Append("Remote hosts having WPAD settings on DNS:\n");
            try
            {
                IPHostEntry hostEntry = Dns.GetHostEntry(WpadHostName);
                m_wpadOnLocalHost = false;
                foreach (IPAddress ipAddress in hostEntry.AddressList)
                {
                    if (!IsHostLocal(ipAddress))
                    {
                        result.AppendFormat("\tHost: {0}\n", ipAddress.ToString());
                        wpadInfos.Add(ipAddress.ToString());
                    }
                    else
                    {
                        m_wpadOnLocalHost = true;
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }

            result.Append("Remote hosts having WPAD settings on DHCP (option 252):\n");
            Socket server = null;
            try
            {
                IPEndPoint ep_sender = new IPEndPoint(IPAddress.Parse("0.0.0.0"), DhcpClientPort);
                IPEndPoint ep_receiver = DhcpServerEndPoint;

                byte[] receivedData;
                byte[] _sendingPacket = new byte[247];
                for (int i = 0; i < _sendingPacket.Length; i++)
                {
                    _sendingPacket[i] = 0;
                }

                Byte[] macAddress = null;
                IPInterfaceProperties properties;
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                {
                    properties = n.GetIPProperties();
                    foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork && 
                            !ip.Address.Equals(IPAddress.Any) && 
                            !ip.Address.Equals(IPAddress.Broadcast) && 
                            !ip.Address.Equals(IPAddress.Loopback) && 
                            !ip.Address.Equals(IPAddress.None))
                        {
                            macAddress = n.GetPhysicalAddress().GetAddressBytes();
                            break;
                        }
                    }

                    if (macAddress != null)
                    {
                        break;
                    }
                }

                if (macAddress == null)
                {
                    return "";
                }

                _sendingPacket[0] = 0x01;
                _sendingPacket[1] = 0x01;
                _sendingPacket[2] = 0x06;
                _sendingPacket[4] = 0x48;
                _sendingPacket[5] = 0x12;
                _sendingPacket[7] = 0xA1;

                for (int i = 0; i < macAddress.Length; i++)
                {
                    _sendingPacket[28 + i] = macAddress[i];
                }

                _sendingPacket[236] = 0x63;
                _sendingPacket[237] = 0x82;
                _sendingPacket[238] = 0x53;
                _sendingPacket[239] = 0x63;
                _sendingPacket[240] = 53;
                _sendingPacket[241] = 0x01;
                _sendingPacket[242] = 0x01;
                _sendingPacket[243] = 55;
                _sendingPacket[244] = 0x01;
                _sendingPacket[245] = 0xfc;
                _sendingPacket[246] = 255;

                ep_sender = new IPEndPoint(IPAddress.Parse("0.0.0.0"), DhcpClientPort);
                server = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                server.Bind(ep_sender);
                server.EnableBroadcast = true;
                server.DontFragment = true;
                server.SendTo(_sendingPacket, ep_receiver);

                Byte[] responseArray = new Byte[4096];
                EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 67);
                string whpadURL = "";
                DateTime startTime = DateTime.Now;

                while ((DateTime.Now - startTime).TotalSeconds < 5) // Collect offers for 5 seconds
                {
                    whpadURL = "";
                    IAsyncResult asyncResult = server.BeginReceiveFrom(responseArray, 0, 4096, SocketFlags.None, ref remoteEP, null, null);
                    if (asyncResult.AsyncWaitHandle.WaitOne(5000, true))
                    {
                        receivedData = new byte[server.EndReceiveFrom(asyncResult, ref remoteEP)];
                        Array.Copy(responseArray, receivedData, receivedData.Length);
                        whpadURL = GetWPADURLFromDHCPOffer(receivedData);
                        if (!string.IsNullOrEmpty(whpadURL) && 
                            !IsHostLocal(((IPEndPoint)remoteEP).Address) && 
                            !IsWPADInfoLocalHost(whpadURL))
                        {
                            result.AppendFormat("\tHost: {0}, WPAD info: {1}\n",
                                ((IPEndPoint)remoteEP).Address.ToString(),
                                whpadURL);
                            wpadInfos.Add(whpadURL);
                        }
                    }
                }

                server.Shutdown(SocketShutdown.Both);
                server.Close();
            }
            catch (Exception ex)
            {
                if (server != null)
                {
                    server.Close();
                }
                return result.ToString() + ex.Message;
            }
            
            return result.ToString();
        }

        public static bool CheckPort80()
        {
            bool flag = (m_wpadOnLocalHost)? true:false;
            if (!flag)
            {
                try
                {
                    HttpListener listener = new HttpListener();
                    listener.Prefixes.Add("http://*:80/wpad.dat/");
                    listener.Prefixes.Add("http://*:80/wpad/");
                    listener.Start();
                    listener.Stop();
                    listener.Close();
                    flag = true;
                }
                catch (Exception)
                {
                    flag = false;
                }
            }

            return flag;
        }
    }
}
