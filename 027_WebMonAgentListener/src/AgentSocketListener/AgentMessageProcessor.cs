/*
 * Dispatches a socket message to the operation processor whose OperationCode metadata equals the
 * message's first four bytes, read as an Int32 in machine byte order. The processor gets the whole
 * message plus start index 4, so it reads its payload after the code. An unknown code throws
 * RequestProcessingException.
 */
namespace WebMon.AgentListener.AgentSocketListener
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using WebMon.Common.Interfaces;

    [Export(typeof(IAgentMessageProcessor))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AgentMessageProcessor: IAgentMessageProcessor
    {
        private const int operationCodeLength = sizeof(Int32);

        [ImportMany(typeof(IAgentOperationProcessor))]
        private IEnumerable<Lazy<IAgentOperationProcessor, IOperationCodeMetadata>> OperationProcessors
        {
            get;
            set;
        }

        public byte[] ProcessMessage(byte[] messageData, System.Net.IPEndPoint remoteEndPoint)
        {
            // A message shorter than four bytes makes BitConverter throw ArgumentException.
            var operationCode = BitConverter.ToInt32(messageData, 0);
            var operation = OperationProcessors.FirstOrDefault(processor => processor.Metadata.OperationCode == operationCode);

            var responseBytes = new byte[] { };
            if (operation != null)
            {
                responseBytes = operation.Value.ProcessOperation(messageData, operationCodeLength, remoteEndPoint);
            }
            else
            {
                throw new RequestProcessingException(string.Format("The operation code {0} is not supported.", operationCode)); 
            }

            return responseBytes;
        }
    }
}
