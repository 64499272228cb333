/*
 * Tests the proxy and WPAD checks against fake servers bound to loopback ports the OS picks,
 * steering each check there through its static settings. A TCP listener plays the upstream proxy,
 * and a UDP socket plays the DHCP server answering with a handcrafted offer. A derived class
 * reaches the offer parser directly. The static settings stay set after each test, so every test
 * sets the ones it relies on before calling.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CheckProxySettings;
using Xunit;

namespace WebMon.Tests.ProxySettings
{
    // Every check is pointed at this machine through the settings; nothing leaves 127.0.0.1.
    public class CheckProxySettingsTests
    {
        private class WpadProbe : CheckWPADServices
        {
            public static string UrlFromOffer(byte[] offer) { return GetWPADURLFromDHCPOffer(offer); }
        }

        [Fact]
        public void UpstreamProxyAnswersThroughLocalProxy()
        {
            // Port 0 lets the OS choose a free port, which is then read back from the bound
            // endpoint.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
            string request = null;
            // Serves one connection: reads a single Receive of up to 4096 bytes as the request and
            // answers with an empty 200 response.
            Task serve = Task.Run(() =>
            {
                using (Socket client = proxy.AcceptSocket())
                {
                    var buffer = new byte[4096];
                    request = Encoding.UTF8.GetString(buffer, 0, client.Receive(buffer));
                    client.Send(Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
                    client.Shutdown(SocketShutdown.Both);
                }
            });
            // Nothing listens on port 1; the check must send its GET through the fake proxy, which
            // is why the captured request line carries the full URL.
            CheckProxy.TestUrl = "http://127.0.0.1:1/";

            Assert.True(CheckProxy.UpstreamProxyTesting("127.0.0.1", port));
            // Waiting lets the server task finish storing the request before it is asserted.
            serve.Wait(5000);
            proxy.Stop();
            Assert.StartsWith("GET http://127.0.0.1:1/ HTTP/1.1", request);
            Assert.False(CheckProxy.UpstreamProxyTesting("", port));
            Assert.False(CheckProxy.UpstreamProxyTesting("127.0.0.1", 0));
        }

        [Fact]
        public void WpadCheckAsksLocalResponderAndReadsOption252()
        {
            var responder = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            byte[] discover = null;
            // Records the first datagram and replies to its sender with an offer carrying a WPAD
            // URL.
            Task serve = Task.Run(() =>
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                discover = responder.Receive(ref from);
                byte[] offer = Offer("http://127.0.0.1/wpad.dat");
                responder.Send(offer, offer.Length, from);
            });
            CheckWPADServices.WpadHostName = "localhost";
            CheckWPADServices.DhcpServerEndPoint = (IPEndPoint)responder.Client.LocalEndPoint;
            // Port 0 lets the check bind any free local port instead of a fixed client port.
            CheckWPADServices.DhcpClientPort = 0;

            string report = CheckWPADServices.GetWPADService();
            serve.Wait(1000);
            responder.Close();

            if (discover != null)
            {
                // A DHCP discover asking for option 252; the local answer is not listed as a remote host.
                Assert.Equal(1, discover[0]);
                // 0xfc is 252, the option the check is expected to request.
                Assert.Equal(0xfc, discover[245]);
                Assert.StartsWith("Remote hosts having WPAD settings on DNS:\nRemote hosts having WPAD settings on DHCP (option 252):\n", report);
                Assert.DoesNotContain("Host:", report);
            }
            else
            {
                Assert.Equal("", report); // no IPv4 interface with a MAC address: the code returns at once
            }
            // "localhost" resolves to this machine, so port 80 counts as served here.
            Assert.True(CheckWPADServices.CheckPort80());
        }

        [Fact]
        public void WpadCheckKeepsTheDnsPartWhenTheDhcpPortIsTaken()
        {
            using (var taken = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Turning off address reuse and binding a free port first makes the check's own
                // bind to DhcpClientPort fail.
                taken.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                taken.Bind(new IPEndPoint(IPAddress.Any, 0));
                CheckWPADServices.WpadHostName = "localhost";
                CheckWPADServices.DhcpServerEndPoint = new IPEndPoint(IPAddress.Loopback, 9);
                CheckWPADServices.DhcpClientPort = ((IPEndPoint)taken.LocalEndPoint).Port;

                string report = CheckWPADServices.GetWPADService();

                if (report != "") // "" when no IPv4 interface has a MAC address
                {
                    const string headers = "Remote hosts having WPAD settings on DNS:\nRemote hosts having WPAD settings on DHCP (option 252):\n";
                    Assert.StartsWith(headers, report);
                    Assert.True(report.Length > headers.Length, report); // followed by the bind error
                }
            }
        }

        [Fact]
        public void WpadUrlIsReadFromOfferOptionsOnly()
        {
            // A reply with option 252 yields its URL; the same bytes with op byte 1 (a request),
            // or a 100-byte zeroed buffer, yield an empty result.
            Assert.Equal("http://10.0.0.1/wpad.dat", WpadProbe.UrlFromOffer(Offer("http://10.0.0.1/wpad.dat")));
            byte[] request = Offer("http://10.0.0.1/wpad.dat");
            request[0] = 1;
            Assert.Equal("", WpadProbe.UrlFromOffer(request));
            Assert.Equal("", WpadProbe.UrlFromOffer(new byte[100]));
        }

        private static byte[] Offer(string url)
        {
            var offer = new byte[246 + url.Length];
            offer[0] = 2;
            offer[240] = 53; offer[241] = 1; offer[242] = 2;
            offer[243] = 252;
            offer[244] = (byte)url.Length;
            Encoding.ASCII.GetBytes(url).CopyTo(offer, 245);
            offer[245 + url.Length] = 255;
            return offer;
        }
    }
}
