/*
 * Holds the listener's configuration values, which SocketListener reads once at construction and
 * the web request upload processor reads for the logs folder. Nothing here checks the values
 * against each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using WebMon.AgentListener;

namespace WebMon.AgentListener
{
    /// <summary>
    /// The socket code relies on these rules. MaxClientConnections sizes the event-args pool, the
    /// connection semaphore and the shared buffer. The send area begins BufferSize bytes past the
    /// receive area within the per-connection size BufferSize × OpsToPreAllocate handed to the
    /// buffer manager, so both areas fit only when OpsToPreAllocate is at least 2.
    /// ReceivePrefixLength is decoded as a 32-bit integer and SendPrefixLength bytes are copied
    /// from a 4-byte integer, so the code works with 4 for both. MaxMessageLength caps the decoded
    /// prefix value. Only the first entry of IPAddresses is bound.
    /// </summary>
    public class AgentListenerSettings
    {
        /// <summary>
        /// Maximum number of connections to the server. This is the max number of agents
        /// that can connect at the same time. This should be higher than the maximum expected
        /// number of agent instances at any time.
        /// </summary>
        public int MaxClientConnections { get; set; }

        /// <summary>
        /// Maximum length that the message can have. This is based on the 
        /// protocol and the message prefix (length) that is used 
        /// when sending the message bytes.
        /// </summary>
        public int MaxMessageLength { get; set; }

        /// <summary>
        /// Number of requests that can be waiting for accept. 
        /// </summary>
        public int Backlog { get; set; }

        /// <summary>
        /// Buffer per operation. This buffer is used for each send and receive buffer.
        /// </summary>
        public int BufferSize { get; set; }

        /// <summary>
        /// Length of the prefix that identifies the length of the message, its message prefix. 
        /// </summary>
        public int ReceivePrefixLength { get; set; }

        /// <summary>
        /// Length of the prefix that identifies the length of the message, its message prefix. 
        /// </summary>
        public int SendPrefixLength { get; set; }

        /// <summary>
        /// Number of operations that we will prepare the buffers and 
        /// SocketAsyncEventArgs instances for.
        /// </summary>
        public int OpsToPreAllocate { get; set; }

        /// <summary>
        /// Agent listener IP addresses.
        /// </summary>
        public IEnumerable<string> IPAddresses { get; set; }
        /// <summary>
        /// Application port for incoming requests from app agents.
        /// </summary>
        public int SocketListenerPort { get; set; }
        /// <summary>
        /// Application port for Aggregator requests.
        /// </summary>
        public int HttpListenerPort { get; set; }
        /// <summary>
        /// The folder path that the agent log files are saved to.
        /// </summary>
        public string AgentLogsFolder { get; set; }
        /// <summary>
        /// Maximum number of saved agent log files.
        /// </summary>
        public int MaxAgentLogsStored { get; set; }
        /// <summary>
        /// Secret key for data encryption.
        /// </summary>
        public string EncryptionKey { get; set; }
    }
}
