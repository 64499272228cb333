using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Net;
using System.Net.Sockets;
using WebMon.Service;

namespace WebMon.Tests.AgentListener
{
    /// <summary>
    /// An install folder with the Data files the service reads (listener on 127.0.0.1, free ports),
    /// composed by the service start.
    /// </summary>
    public sealed class AgentListenerHost : IDisposable
    {
        /// <summary>
        /// Root namespace written on the settings, licensing and agents-info files; RemoteRules.xml
        /// and the rules the tests pass in carry none.
        /// </summary>
        public const string AgentsNs = "http://www.landetro.com/WebMonitor/Services/";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "webmon-al-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both ports are picked by field initializers, which run before the constructor body, so
        /// the settings file below can name them.
        /// </summary>
        public readonly int Port = FreePort(), HttpPort = FreePort();
        public string LogsFolder => Path.Combine(Folder, "AgentLogs");
        public string DataFile(string name) => Path.Combine(Folder, "Data", name);
        public CompositionContainer Container;

        public AgentListenerHost(int maxAgentLogsStored = 10, string agentsInfoXml = null, string rulesXml = null)
        {
            Directory.CreateDirectory(LogsFolder);
            Directory.CreateDirectory(Path.Combine(Folder, "Data"));
            // MaxMessageLength 65536 is the limit the TCP tests cross with a 65537 length prefix;
            // AgentLogsFolder is the folder the tests count log files in.
            File.WriteAllText(DataFile("AgentListenerSettings.xml"), string.Format(
                "<AgentListenerSettings xmlns=\"{0}\"><AgentLogsFolder>{1}</AgentLogsFolder><BufferSize>1024</BufferSize>" +
                "<HttpListenerPort>{2}</HttpListenerPort><IPAddress>127.0.0.1</IPAddress><MaxAgentLogsStored>{3}</MaxAgentLogsStored>" +
                "<MaxClientConnections>4</MaxClientConnections><MaxMessageLength>65536</MaxMessageLength><Port>{4}</Port></AgentListenerSettings>",
                AgentsNs, LogsFolder, HttpPort, maxAgentLogsStored, Port));
            File.WriteAllText(DataFile("Licensing.xml"), "<Licensing xmlns=\"" + AgentsNs + "\"><LicenseKey>TEST-KEY</LicenseKey></Licensing>");
            // The default rules carry versions 3 and 7, and the tests expect 7 back as the current
            // version.
            File.WriteAllText(DataFile("RemoteRules.xml"), rulesXml ??
                "<ArrayOfRemoteRule><RemoteRule><Version>3</Version></RemoteRule><RemoteRule><Version>7</Version></RemoteRule></ArrayOfRemoteRule>");
            // Without agentsInfoXml no agents file is written here; the tests read one only after
            // the listener has recorded an agent.
            if (agentsInfoXml != null)
            {
                File.WriteAllText(DataFile("AgentsInfoData.xml"), "<AgentsInfoData xmlns=\"" + AgentsNs + "\"><AgentsInfo>" + agentsInfoXml + "</AgentsInfo></AgentsInfoData>");
            }
            // Composition comes last so that it finds every Data file already written.
            Container = Program.Compose(Folder);
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is read back and released so
        /// the service can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // The container is not disposed, as in the service start: the stopped listeners'
            // last callbacks may still run.
            Directory.Delete(Folder, true);
        }
    }
}
