/*
 * Starts a pyftpdlib server on a free loopback port, serving a throwaway root that holds one file
 * and one folder. It then exercises FtpClientImpl's login, listing, file check and download, and
 * LSParser on two listing formats. Each test gets its own server, root and port from the
 * constructor, and Dispose kills the server and deletes the root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FtpClient;
using Xunit;

namespace WebMon.Tests.FtpClient
{
    // Runs FtpClientImpl against a local FTP server (Debian python3-pyftpdlib) on 127.0.0.1.
    public class FtpClientTests : IDisposable
    {
        private readonly Process m_server;
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
        private readonly int m_port;

        public FtpClientTests()
        {
            Directory.CreateDirectory(Path.Combine(m_root, "docs"));
            File.WriteAllText(Path.Combine(m_root, "readme.txt"), "hello ftp");
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            m_port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {m_port} -d {m_root} -u user -P secret") { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is redirected and read asynchronously with an empty handler, so the
            // server's log output is drained and cannot fill the pipe.
            m_server.ErrorDataReceived += (s, e) => { };
            m_server.BeginErrorReadLine();
            // Waits up to 100 tries of 100 ms for the server to accept a connection; if it never
            // does, the constructor returns anyway and the tests fail at Connect.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", m_port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that
            // exception is ignored so the root is still deleted.
            try { m_server.Kill(); } catch (InvalidOperationException) { }
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void ConnectsListsAndDownloads()
        {
            var client = new FtpClientImpl("ftp://127.0.0.1:" + m_port);
            string error = null;
            Assert.True(client.Connect("user", "secret", ref error), error);

            string listing = client.GetDirListing("/");
            Assert.Contains("<title>/ - 127.0.0.1:" + m_port + "</title>", listing);
            Assert.Contains("readme.txt", listing);
            Assert.Contains("docs", listing);
            Assert.True(client.IsFile("/readme.txt"));
            Assert.False(client.IsFile("/docs"));

            // The stream is read and closed before GetDownloadResponse and EndDownload are called.
            using (Stream stream = client.BeginFileDownload("/readme.txt", out error))
            using (var reader = new StreamReader(stream))
            {
                Assert.Equal("hello ftp", reader.ReadToEnd());
            }
            Assert.NotNull(client.GetDownloadResponse());
            client.EndDownload();
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var client = new FtpClientImpl("ftp://127.0.0.1:" + m_port);
            string error = null;
            Assert.False(client.Connect("user", "wrong", ref error));
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void ParsesUnixAndWindowsListingLines()
        {
            LSLineData unix = LSParser.ParseLine("drwxr-xr-x   2 user group     4096 Mar 01 10:20 docs");
            Assert.Equal("docs", unix.Name);
            Assert.Equal(LSItemType.Directory, unix.ItemType);
            LSLineData windows = LSParser.ParseLine("03-01-21  10:20AM                 9 readme.txt");
            Assert.Equal("readme.txt", windows.Name);
            Assert.Equal(LSItemType.File, windows.ItemType);
        }
    }
}
