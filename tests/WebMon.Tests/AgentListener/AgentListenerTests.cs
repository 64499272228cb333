/*
 * Drives the agent listener of a fresh AgentListenerHost end to end. Each test starts the
 * listener, sends one or more requests as an agent would and stops it, then checks the replies and
 * the files the listener left in the Data and log folders. Over TCP a request is an int32 length,
 * an int32 operation code and a protobuf body; the reply is an int32 length, an int32 status code
 * and a payload. Over HTTP the protobuf body is zlib-compressed and base64-encoded, then posted
 * with the operation code in the query string, and the reply comes back in the same encoding.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProtoBuf;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;
using WebMon.Service;
using Xunit;

namespace WebMon.Tests.AgentListener
{
    /// <summary>
    /// Agents' requests to the running agent listener, over TCP (int32 length, int32 opcode, protobuf)
    /// and over HTTP (base64 of zlib of protobuf).
    /// </summary>
    public class AgentListenerTests
    {
        /// <summary>
        /// The user agent the HTTP listener accepts; Http_InvalidRequests_AreRefused shows that a
        /// browser's user agent gets BadRequest.
        /// </summary>
        private const string AgentUserAgent = "LANDETRO WebMonitor Agent/11";

        /// <summary>
        /// Single throws unless exactly one exported module is the AgentListener. Stop runs in
        /// finally, so the ports are released even when a request throws.
        /// </summary>
        private static T Run<T>(AgentListenerHost host, Func<T> requests)
        {
            var module = host.Container.GetExportedValues<IServiceModule>().OfType<WebMon.AgentListener.AgentListener>().Single();
            module.Start();
            try
            {
                return requests();
            }
            finally
            {
                module.Stop();
            }
        }

        /// <summary>
        /// Serializes with protobuf-net into a byte array, the body format of both transports.
        /// </summary>
        private static byte[] Proto<T>(T message)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, message);
                return stream.ToArray();
            }
        }

        private static T FromProto<T>(byte[] data) => Serializer.Deserialize<T>(new MemoryStream(data));

        /// <summary>
        /// Sends one framed message and returns the reply's status code and payload.
        /// </summary>
        private static Tuple<int, byte[]> Send(int port, byte[] frame)
        {
            // CopyTo reads until the server closes the connection, so each call gets exactly one
            // reply. The length prefix counts everything after itself. For example, a 3-byte
            // payload gives 11 bytes with a prefix of 7; Item1 is the int32 at offset 4 and Item2
            // is the 3 bytes from offset 8.
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var stream = client.GetStream();
                stream.Write(frame, 0, frame.Length);
                var reply = new MemoryStream();
                stream.CopyTo(reply);
                var bytes = reply.ToArray();
                Assert.Equal(bytes.Length - 4, BitConverter.ToInt32(bytes, 0));
                return Tuple.Create(BitConverter.ToInt32(bytes, 4), bytes.Skip(8).ToArray());
            }
        }

        /// <summary>
        /// The length field counts the opcode and the body but not itself. For example, opcode 1
        /// with a 10-byte body gives a prefix of 14 and an 18-byte frame. BitConverter writes in
        /// the machine's byte order.
        /// </summary>
        private static Tuple<int, byte[]> Send(int port, int operationCode, byte[] body) =>
            Send(port, BitConverter.GetBytes(4 + body.Length).Concat(BitConverter.GetBytes(operationCode)).Concat(body).ToArray());

        private static Tuple<HttpStatusCode, byte[]> Post(int port, object operationCode, byte[] body, string userAgent = AgentUserAgent)
        {
            // An OperationCodes value goes out as its number; any other object, such as 99 or "x",
            // is written as given, so tests can send unknown or unparsable codes.
            var request = (HttpWebRequest)System.Net.WebRequest.Create("http://127.0.0.1:" + port + "/AgentListener/?operationCode=" + (operationCode is OperationCodes code ? (int)code : operationCode));
            // With no proxy the request goes straight to loopback; KeepAlive false gives each POST
            // its own connection.
            request.Proxy = null;
            request.KeepAlive = false;
            request.Method = "POST";
            request.UserAgent = userAgent;
            // The body is compressed, then base64-encoded, then sent as ASCII text, the inverse of
            // the decoding below.
            var data = Encoding.ASCII.GetBytes(Convert.ToBase64String(new ZLibCompression().Compress(body)));
            using (var stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // Error statuses surface as WebException; they return the status with a null payload
            // rather than failing the test.
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var text = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    // An empty reply text becomes an empty array instead of being decoded; the
                    // licensing test relies on this for an outdated agent.
                    return Tuple.Create(response.StatusCode, text.Length == 0 ? new byte[0] : new ZLibCompression().Decompress(Convert.FromBase64String(text)));
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                return Tuple.Create(((HttpWebResponse)ex.Response).StatusCode, (byte[])null);
            }
        }

        /// <summary>
        /// Opcode 0 asks for rules. Resource version 3 is below the file's current 7, so the reply
        /// carries 7 and the file's exact bytes. The agent is also recorded with its ID and an
        /// element holding 127.0.0.1.
        /// </summary>
        [Fact]
        public void Tcp_RulesRequest_AnswersVersionAndFile_AndRecordsAgent()
        {
            using (var host = new AgentListenerHost())
            {
                var reply = Run(host, () => Send(host.Port, 0, Proto(new AgentResourceRequestMessage2013 { AgentID = "agent-1", ResourceVersion = 3, AgentVersion = 2016, AgentBuild = 5 })));

                Assert.Equal((int)ServerStatusCodes.Success, reply.Item1);
                var rules = FromProto<AgentRulesResponseMessage>(reply.Item2);
                Assert.Equal(7, rules.RulesVersion);
                Assert.Equal(File.ReadAllBytes(host.DataFile("RemoteRules.xml")), rules.RulesFileContent);
                var agents = File.ReadAllText(host.DataFile("AgentsInfoData.xml"));
                Assert.Contains("<ID>agent-1</ID>", agents);
                Assert.Contains("127.0.0.1</", agents);
            }
        }

        /// <summary>
        /// An agent already at version 7 gets the version but no file content.
        /// </summary>
        [Fact]
        public void Tcp_RulesRequest_OfCurrentVersion_GetsNoFile()
        {
            using (var host = new AgentListenerHost())
            {
                var reply = Run(host, () => Send(host.Port, 0, Proto(new AgentResourceRequestMessage2013 { AgentID = "a", ResourceVersion = 7, AgentVersion = 2016 })));

                Assert.Null(FromProto<AgentRulesResponseMessage>(reply.Item2).RulesFileContent);
            }
        }

        /// <summary>
        /// An agent of version 0 gets its rules rewritten: each warn action becomes an empty allow.
        /// The UTF-8 rule name must survive the rewrite. Such an agent is recorded under its
        /// address as ID with version 2013. The rule's version 5 is above the agent's 1, so the
        /// file is sent.
        /// </summary>
        [Fact]
        public void Tcp_RulesRequest_FromVersion0Agent_GetsWarnAsAllow_AndIsRecordedByAddress()
        {
            var rules = "<rules><rule><name>Zürich café</name><Version>5</Version><actions><warn><x/></warn></actions></rule></rules>";
            using (var host = new AgentListenerHost(rulesXml: rules))
            {
                var reply = Run(host, () => Send(host.Port, 0, Proto(new AgentResourceRequestMessage2013 { AgentID = "web", ResourceVersion = 1, AgentVersion = 0 })));

                var content = Encoding.UTF8.GetString(FromProto<AgentRulesResponseMessage>(reply.Item2).RulesFileContent);
                Assert.Contains("<name>Zürich café</name>", content);
                Assert.Contains("<allow />", content);
                Assert.DoesNotContain("warn", content);
                var agents = File.ReadAllText(host.DataFile("AgentsInfoData.xml"));
                Assert.Contains("<ID>127.0.0.1</ID>", agents);
                Assert.Contains("<Version>2013</Version>", agents);
            }
        }

        /// <summary>
        /// Two warn elements in one rule check that the rewrite replaces all of them, not only the
        /// first.
        /// </summary>
        [Fact]
        public void Tcp_RulesRequest_FromVersion0Agent_GetsEveryWarnOfARuleAsAllow()
        {
            using (var host = new AgentListenerHost(rulesXml: "<rules><rule><Version>5</Version><actions><warn/><warn/></actions></rule></rules>"))
            {
                var reply = Run(host, () => Send(host.Port, 0, Proto(new AgentResourceRequestMessage2013 { AgentID = "old", ResourceVersion = 1, AgentVersion = 0 })));

                Assert.DoesNotContain("warn", Encoding.UTF8.GetString(FromProto<AgentRulesResponseMessage>(reply.Item2).RulesFileContent));
            }
        }

        /// <summary>
        /// Opcode 1 stores a web-requests log byte for byte and replies with the single byte 1. The
        /// file name starts with the unpadded date and the agent name with '/' turned into '_'. The
        /// rest of the name is not checked.
        /// </summary>
        [Fact]
        public void Tcp_WebRequestsLog_IsWrittenAsCsv()
        {
            using (var host = new AgentListenerHost())
            {
                var log = Encoding.ASCII.GetBytes("time,url\n1,http://a/\n");
                var reply = Run(host, () => Send(host.Port, 1, Proto(new AgentSendNetworkRequestsMessage2013 { AgentName = "pc/1", Year = 2024, Month = 2, Day = 29, RequestsLogFileContent = log })));

                Assert.Equal(new byte[] { 1 }, reply.Item2);
                var file = Directory.GetFiles(host.LogsFolder, "*.csv").Single();
                Assert.StartsWith("2024-2-29 pc_1 ", Path.GetFileName(file));
                Assert.Equal(log, File.ReadAllBytes(file));
            }
        }

        /// <summary>
        /// Connectivity test with an empty body; the payload is plain ASCII text, not protobuf.
        /// </summary>
        [Fact]
        public void Tcp_ConnectivityTest_Answers()
        {
            using (var host = new AgentListenerHost())
            {
                var reply = Run(host, () => Send(host.Port, (int)OperationCodes.ConnectivityTest, new byte[0]));

                Assert.Equal("test response message", Encoding.ASCII.GetString(reply.Item2));
            }
        }

        /// <summary>
        /// The five requests are: an unknown opcode; a bare length prefix of 65537, one above
        /// MaxMessageLength; a zero length; a log dated 29 February 2023, which does not exist; and
        /// a rules request at version 0. Each must get InvalidRequest, and no log file may be
        /// written.
        /// </summary>
        [Fact]
        public void Tcp_InvalidRequests_AreAnsweredWithInvalidRequest()
        {
            using (var host = new AgentListenerHost())
            {
                var replies = Run(host, () => new[]
                {
                    Send(host.Port, 99, new byte[0]),                                    // unknown operation code
                    Send(host.Port, BitConverter.GetBytes(65537)),                        // longer than MaxMessageLength
                    Send(host.Port, BitConverter.GetBytes(0)),                            // empty message
                    Send(host.Port, 1, Proto(new AgentSendNetworkRequestsMessage2013 { Year = 2023, Month = 2, Day = 29 })),
                    Send(host.Port, 0, Proto(new AgentResourceRequestMessage2013 { AgentID = "a", ResourceVersion = 0 })),
                });

                Assert.All(replies, r => Assert.Equal((int)ServerStatusCodes.InvalidRequest, r.Item1));
                Assert.Empty(Directory.GetFiles(host.LogsFolder));
            }
        }

        [Fact]
        public void Http_AgentInfo_IsRecorded()
        {
            using (var host = new AgentListenerHost())
            {
                var id = Guid.NewGuid();
                var reply = Run(host, () => Post(host.HttpPort, OperationCodes.AgentInfo, Proto(new AgentInfoRequestMessage
                    { AgentID = id.ToString("N"), Hostname = "pc-1", AgentVersion = 11, IPs = new System.Collections.Generic.List<uint> { 0x0100007F } })));

                Assert.Equal(HttpStatusCode.OK, reply.Item1);
                var agents = File.ReadAllText(host.DataFile("AgentsInfoData.xml"));
                Assert.Contains("<Hostname>pc-1</Hostname>", agents);
                Assert.Contains("<ID>" + id + "</ID>", agents);
                Assert.Contains("127.0.0.1</", agents);
            }
        }

        /// <summary>
        /// With MaxAgentLogsStored 1, the same log posted twice is saved the first time and refused
        /// the second, leaving one CSV file.
        /// </summary>
        [Fact]
        public void Http_AgentLogs_AreSavedUpToMaxAgentLogsStored()
        {
            using (var host = new AgentListenerHost(maxAgentLogsStored: 1))
            {
                var request = Proto(new AgentLogsRequestMessage { AgentID = "a", AgentName = "pc", Year = 2024, Month = 1, Day = 31, RequestsLogFileContent = new byte[] { 65 } });
                var replies = Run(host, () => new[] { Post(host.HttpPort, OperationCodes.AgentLogs, request), Post(host.HttpPort, OperationCodes.AgentLogs, request) });

                Assert.True(FromProto<AgentLogsResponseMessage>(replies[0].Item2).AgentLogSaved);
                Assert.False(FromProto<AgentLogsResponseMessage>(replies[1].Item2).AgentLogSaved);
                Assert.Single(Directory.GetFiles(host.LogsFolder, "*.csv"));
            }
        }

        /// <summary>
        /// The HTTP rules request answers like the TCP one: version 1 is below 7, so the whole file
        /// comes back.
        /// </summary>
        [Fact]
        public void Http_AgentRules_AnswersVersionAndFile()
        {
            using (var host = new AgentListenerHost())
            {
                var reply = Run(host, () => Post(host.HttpPort, OperationCodes.AgentRules, Proto(new AgentRulesRequestMessage { AgentID = "a", RulesVersion = 1 })));

                var rules = FromProto<AgentRulesResponseMessage>(reply.Item2);
                Assert.Equal(7, rules.RulesVersion);
                Assert.Equal(File.ReadAllBytes(host.DataFile("RemoteRules.xml")), rules.RulesFileContent);
            }
        }

        /// <summary>
        /// Over HTTP the connectivity test posts one zero byte rather than an empty body.
        /// </summary>
        [Fact]
        public void Http_ConnectivityTest_Answers()
        {
            using (var host = new AgentListenerHost())
            {
                var reply = Run(host, () => Post(host.HttpPort, OperationCodes.ConnectivityTest, new byte[] { 0 }));

                Assert.Equal("test response message", Encoding.ASCII.GetString(reply.Item2));
            }
        }

        /// <summary>
        /// The host's agents file marks the agent outdated under its lowercase hyphenated ID, and
        /// the request sends it upper-cased; the test expects a match anyway. An unknown agent gets
        /// TEST-KEY; the outdated one gets 200 with an empty body.
        /// </summary>
        [Fact]
        public void Http_Licensing_GivesKeyToUpToDateAgentsOnly()
        {
            var id = Guid.NewGuid();
            var outdated = "<AgentInfo><ID>" + id + "</ID><Outdated>true</Outdated></AgentInfo>";
            using (var host = new AgentListenerHost(agentsInfoXml: outdated))
            {
                var replies = Run(host, () => new[]
                {
                    Post(host.HttpPort, OperationCodes.Licensing, Proto(new LicenseRequestMessage { AgentID = "new" })),
                    Post(host.HttpPort, OperationCodes.Licensing, Proto(new LicenseRequestMessage { AgentID = id.ToString().ToUpperInvariant() })),
                });

                Assert.Equal("TEST-KEY", FromProto<LicenseResponseMessage>(replies[0].Item2).LicenseKey);
                Assert.Equal(HttpStatusCode.OK, replies[1].Item1);
                Assert.Empty(replies[1].Item2);
            }
        }

        /// <summary>
        /// The requests are: a browser user agent, an unknown opcode 99, a non-numeric opcode and a
        /// rules request at version 0. Each must be refused with BadRequest.
        /// </summary>
        [Fact]
        public void Http_InvalidRequests_AreRefused()
        {
            using (var host = new AgentListenerHost())
            {
                var replies = Run(host, () => new[]
                {
                    Post(host.HttpPort, OperationCodes.ConnectivityTest, new byte[] { 0 }, userAgent: "Mozilla/5.0"),
                    Post(host.HttpPort, 99, new byte[] { 0 }),
                    Post(host.HttpPort, "x", new byte[] { 0 }),
                    Post(host.HttpPort, OperationCodes.AgentRules, Proto(new AgentRulesRequestMessage { AgentID = "a", RulesVersion = 0 })),
                });

                Assert.All(replies, r => Assert.Equal(HttpStatusCode.BadRequest, r.Item1));
            }
        }
    }
}
