namespace WebMon.Common
{
    public static class Constants
    {
        /// <summary>
        /// Milliseconds a Thrift client waits for the just-in-time data process's pipe.
        /// </summary>
        public const int ThriftJitCommunicationTimeout = 5000;
    }
}
