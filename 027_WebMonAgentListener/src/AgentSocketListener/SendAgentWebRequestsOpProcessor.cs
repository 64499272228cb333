/*
 * Stores an agent's uploaded web request log (operation code 1). It decodes a protobuf message
 * starting at the given offset and checks that Year, Month and Day form a real calendar date. It
 * then writes the log bytes as a .csv file in the configured agent logs folder through the file
 * wrapper. The file name joins the date, the agent name with file-name-invalid characters
 * replaced, and a new GUID. A single byte 1 is returned to acknowledge the write.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Net;
using ProtoBuf;
using WebMon.Common;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.AgentListener.AgentSocketListener
{
    /// <summary>
    /// Exported with operation code 1 as metadata, and MEF creates a new instance for each import.
    /// </summary>
    [Export(typeof(IAgentOperationProcessor))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [OperationCode(OperationCode = (int)OperationCodes.AgentLogs)]
    public class SendAgentWebRequestsOpProcessor : IAgentOperationProcessor
    {
        private IFile fileWrapper;
        private IAgentListenerSettingsManager agentListenerSettingsManager;

        [ImportingConstructor]
        public SendAgentWebRequestsOpProcessor(IFile fileWrapper, IAgentListenerSettingsManager agentListenerSettingsManager)
        {
            this.fileWrapper = fileWrapper;
            this.agentListenerSettingsManager = agentListenerSettingsManager;
        }

        public byte[] ProcessOperation(byte[] operationData, int operationDataStartIndex, IPEndPoint remoteEndPoint)
        {
            if (operationData == null)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operationData is invalid: null");
            }
            if (operationDataStartIndex < 0 || operationDataStartIndex > operationData.Length)
            {
                throw new RequestProcessingException(String.Format("The AgentSendWebRequests operationDataStartIndex is invalid: {0}, operationData length: {1}", operationDataStartIndex, operationData.Length));
            }
            AgentSendNetworkRequestsMessage2013 request = null;
            // Deserialize using protobuf-net
            using (MemoryStream ms = new MemoryStream(operationData, operationDataStartIndex, operationData.Length - operationDataStartIndex))
            {
                // The three checks below keep the year within 1..9999, the month within 1..12 and
                // the day within the month's real length. This way DateTime.DaysInMonth never
                // receives an out-of-range year or month, and a day such as 31 in month 4, or 29
                // in month 2 of a non-leap year, is rejected.
                request = Serializer.Deserialize<AgentSendNetworkRequestsMessage2013>(ms);
            }
            // Check request data validity
            if (request.Year < DateTime.MinValue.Year || request.Year > DateTime.MaxValue.Year)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operation data is invalid. Request Year is " + request.Year);
            }
            if (request.Month < 1 || request.Month > 12)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operation data is invalid. Request Month is " + request.Month);
            }
            // request.Day min valid value is 1
            if (request.Day <= 0 || request.Day > DateTime.DaysInMonth(request.Year, request.Month))
            {
                throw new RequestProcessingException("The AgentSendWebRequests operation data is invalid. Request Day is " + request.Day);
            }

            // Numbers are not zero-padded, so month 3 and day 5 appear as "3" and "5". The GUID
            // keeps names unique, so repeated uploads for the same agent and day never overwrite
            // one another. A null AgentName leaves an empty part between the two spaces.
            string fileName = String.Format("{0}-{1}-{2} {3} {4}.csv", request.Year, request.Month, request.Day, ToFileNamePart(request.AgentName), Guid.NewGuid()); // Agent log file
            string filePath = Path.Combine(agentListenerSettingsManager.GetSettings().AgentLogsFolder, fileName);
            fileWrapper.WriteAllBytes(filePath, request.RequestsLogFileContent);
            // A single byte 1 tells the agent the log was stored; any validation failure above
            // throws instead.
            return new byte[] { 1 };
        }

        /// <summary>
        /// Replaces every character listed by Path.GetInvalidFileNameChars with an underscore, so
        /// "pc/1" becomes "pc_1" and a name holding path separators stays a single file name. A
        /// null value is returned unchanged.
        /// </summary>
        private static string ToFileNamePart(string value)
        {
            if (value == null)
            {
                return value;
            }
            char[] invalidChars = Path.GetInvalidFileNameChars();
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalidChars, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }
    }
}
