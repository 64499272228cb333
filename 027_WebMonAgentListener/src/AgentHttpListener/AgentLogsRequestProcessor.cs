/*
 * Handles an agent's log upload. It first checks that the year, month and day in the protobuf
 * request form a real date, then records the agent's last request time. It writes the uploaded CSV
 * content into the configured logs folder unless that folder already holds the maximum number of
 * CSV files. The reply is a protobuf AgentLogsResponseMessage whose AgentLogSaved flag tells the
 * agent whether the file was kept. File and directory access goes through injected wrappers, and
 * the listener settings are read once, when the processor is constructed.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System.ComponentModel.Composition;
    using System;
    using System.Linq;
    using WebMon.Common.Interfaces;
    using System.IO;
    using WebMon.Common.Data;
    using ProtoBuf;

    [Export(typeof(IAgentRequestProcessor))]
    [OperationCode(OperationCode = (int)OperationCodes.AgentLogs)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AgentLogsRequestProcessor : IAgentRequestProcessor
    {
        private IFile fileWrapper;
        private IDirectory directoryWrapper;
        private AgentListenerSettings agentListenerSettings;
        private IAgentsInfoManager agentsInfoManager;

        [ImportingConstructor]
        public AgentLogsRequestProcessor(IFile fileWrapper, IDirectory directoryWrapper, IAgentListenerSettingsProvider agentListenerSettingsProvider, IAgentsInfoManager infoManager)
        {
            this.fileWrapper = fileWrapper;
            this.agentListenerSettings = agentListenerSettingsProvider.GetSettings();
            this.directoryWrapper = directoryWrapper;
            agentsInfoManager = infoManager;
        }

        public byte[] ProcessRequest(byte[] requestData)
        {
            if (requestData == null)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operationData is invalid: null");
            }

            var agentLogsRequestMessage = new AgentLogsRequestMessage();
            using (var memStream = new MemoryStream(requestData, 0, requestData.Length))
            {
                agentLogsRequestMessage = Serializer.Deserialize<AgentLogsRequestMessage>(memStream);
            }

            // Year and month are checked before the day because DateTime.DaysInMonth throws for a
            // year outside 1 to 9999 or a month outside 1 to 12.
            if (agentLogsRequestMessage.Year < DateTime.MinValue.Year || agentLogsRequestMessage.Year > DateTime.MaxValue.Year)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operation data is invalid. Request Year is " + agentLogsRequestMessage.Year);
            }

            if (agentLogsRequestMessage.Month < 1 || agentLogsRequestMessage.Month > 12)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operation data is invalid. Request Month is " + agentLogsRequestMessage.Month);
            }

            // The upper bound depends on month and year, so day 29 passes for month 2 only in a
            // leap year.
            if (agentLogsRequestMessage.Day <= 0 || agentLogsRequestMessage.Day > DateTime.DaysInMonth(agentLogsRequestMessage.Year, agentLogsRequestMessage.Month))
            {
                throw new RequestProcessingException("The AgentSendWebRequests operation data is invalid. Request Day is " + agentLogsRequestMessage.Day);
            }

            this.agentsInfoManager.UpdateAgentLastRequestInfo(agentLogsRequestMessage.AgentID, DateTime.Now);

            // Counts CSV files in the folder and all its subfolders, so files placed in subfolders
            // also use up the limit.
            var agentLogFiles = directoryWrapper.EnumerateFiles(agentListenerSettings.AgentLogsFolder, "*.csv", SearchOption.AllDirectories).Count();
            var agentLogsResponseMessage = new AgentLogsResponseMessage {AgentLogSaved = false};

            // With a limit of 100, a folder holding 99 files still accepts one more and the next
            // upload is refused. A limit of 0 or less refuses every upload.
            if (agentLogFiles < this.agentListenerSettings.MaxAgentLogsStored)
            {
                // Characters not allowed in file names are replaced with '_', so "a/b" becomes
                // "a_b". A null name becomes empty.
                var agentName = new string((agentLogsRequestMessage.AgentName ?? string.Empty).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
                // Month and day are not zero-padded, so month 3, day 9 appear as "-3-9". The new
                // Guid keeps two uploads from the same agent on the same day from overwriting each
                // other.
                var filename = string.Format("{0}-{1}-{2} {3} {4}.csv", agentLogsRequestMessage.Year, agentLogsRequestMessage.Month, agentLogsRequestMessage.Day, agentName, Guid.NewGuid());
                var outputPath = Path.Combine(this.agentListenerSettings.AgentLogsFolder, filename);
                fileWrapper.WriteAllBytes(outputPath, agentLogsRequestMessage.RequestsLogFileContent);

                agentLogsResponseMessage.AgentLogSaved = true;
            }
            else
            {
                Log.Trace.TraceInformation("Agent log file not saved because the maximum number of files was reached.");
            }

            byte[] result = null;
            using (MemoryStream memStream = new MemoryStream())
            {
                Serializer.Serialize(memStream, agentLogsResponseMessage);
                result = memStream.ToArray();
            }

            return result;
        }
    }
}
