/*
 * Per-connection state carried as the UserToken of each pooled SocketAsyncEventArgs. It holds the
 * fixed offsets of the connection's receive and send areas in the shared buffer, the progress of
 * the current length prefix and message, and the framed reply still to be sent. The receive
 * handlers fill the prefix and message fields. SocketListener calls Reset after a message is
 * processed or the socket closes, and then SetMessageToSend or SetErrorStatusMessageToSend builds
 * the reply that StartSend copies out chunk by chunk. lastOperationStartTicks is always written
 * through Interlocked because it is shared with the timeout monitor.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WebMon.Common.Data;

namespace WebMon.AgentListener.AgentSocketListener
{
    public class DataHoldingUserToken
    {
        #region Fields

        /// <summary>
        /// Whole incoming message, allocated by ReceiveMessageHandler at the length taken from the
        /// prefix; it is null after Reset.
        /// </summary>
        public byte[] dataMessageReceived;

        public readonly int bufferOffsetReceive;
        public readonly int bufferOffsetSend;

        /// <summary>
        /// Set from the decoded prefix and not cleared by Reset; it is overwritten when the next
        /// prefix completes.
        /// </summary>
        public int lengthOfCurrentIncomingMessage;

        /// <summary>
        /// Position in the shared buffer where the current receive's message bytes start; it moves
        /// back while a prefix arrives in pieces.
        /// </summary>
        public int receiveMessageOffset; //递减

        public byte[] byteArrayForPrefix;
        public readonly int receivePrefixLength;
        public int receivedPrefixBytesDoneCount = 0;
        public int receivedMessageBytesDoneCount = 0;

        public readonly int sendPrefixLength;
        public byte[] dataToSend;
        public int bytesSentAlreadyCount;
        public int sendBytesRemainingCount;
        /// <summary>
        /// Every reply carries a 4-byte status code between the length prefix and the payload.
        /// </summary>
        public int operationStatusCodeLength = sizeof(int);

        /// <summary>
        /// Ticks at the moment a receive or send was started, or 0 when no operation is pending.
        /// </summary>
        public long lastOperationStartTicks;

        #endregion Fields

        public DataHoldingUserToken(SocketAsyncEventArgs e, int rOffset, int sOffset, int receivePrefixLength, int sendPrefixLength)
        {
            this.bufferOffsetReceive = rOffset;
            this.bufferOffsetSend = sOffset;
            this.receivePrefixLength = receivePrefixLength;
            this.sendPrefixLength = sendPrefixLength;
            // For a fresh receive, message bytes are expected right after the prefix bytes in the
            // receive area.
            this.receiveMessageOffset = rOffset + receivePrefixLength;
            this.byteArrayForPrefix = new byte[receivePrefixLength];
        }

        /// <summary>
        /// Reset the parameters to handle new receipt of data. 
        /// </summary>
        public void Reset()
        {
            receivedPrefixBytesDoneCount = 0;
            receivedMessageBytesDoneCount = 0;
            // Set the receiveMessageOffset to indicate the start of message.
            // This will change if receive of message takes more than one
            // operation, or if the message is very big.
            this.receiveMessageOffset = this.bufferOffsetReceive + this.receivePrefixLength;
            dataMessageReceived = null;
            dataToSend = null;

            System.Array.Clear(byteArrayForPrefix, 0, byteArrayForPrefix.Length);
            Interlocked.Exchange(ref this.lastOperationStartTicks, 0);
        }

        /// <summary>
        /// Do not call this until message really is complete.
        /// </summary>
        /// <returns></returns>
        public byte[] GetReceivedMessage()
        {
            return this.dataMessageReceived;
        }

        /// <summary>
        /// Prepare to send the outgoing message. 
        /// </summary>
        /// <param name="message"></param>
        public void SetMessageToSend(byte[] message)
        {
            bytesSentAlreadyCount = 0;

            // Frame layout is prefix, then status code 0, then payload. Example: with a 4-byte
            // prefix and a 10-byte message the frame is 18 bytes, and the prefix holds 14, which
            // counts the status code but not the prefix itself.
            sendBytesRemainingCount = sendPrefixLength + operationStatusCodeLength + message.Length;
            dataToSend = new Byte[sendBytesRemainingCount];

            // Copy the message length integer as bytes into beginning of send buffer.
            Byte[] lengthDataAsBytes = BitConverter.GetBytes(operationStatusCodeLength + message.Length);
            // Only the first sendPrefixLength bytes of the 4-byte integer are copied, in the
            // machine's byte order.
            Buffer.BlockCopy(lengthDataAsBytes, 0, dataToSend, 0, sendPrefixLength);

            Byte[] operationStatusCodeBytes = BitConverter.GetBytes((int)ServerStatusCodes.Success);
            Buffer.BlockCopy(operationStatusCodeBytes, 0, dataToSend, sendPrefixLength, operationStatusCodeLength);

            // Copy the message bytes after the length.
            Buffer.BlockCopy(message, 0, dataToSend, sendPrefixLength + operationStatusCodeLength, message.Length);
        }

        /// <summary>
        /// Prepare to send the outgoing error message. 
        /// </summary>
        /// <param name="errorStatusCode"></param>
        public void SetErrorStatusMessageToSend(ServerStatusCodes errorStatusCode)
        {
            bytesSentAlreadyCount = 0;

            // An error frame has no payload. With a 4-byte prefix it is 8 bytes, the prefix
            // holding 4 and the status code holding the error value.
            sendBytesRemainingCount = sendPrefixLength + operationStatusCodeLength;
            dataToSend = new Byte[sendBytesRemainingCount];

            // Copy the message length integer as bytes into beginning of send buffer.
            Byte[] lengthDataAsBytes = BitConverter.GetBytes(operationStatusCodeLength);
            Buffer.BlockCopy(lengthDataAsBytes, 0, dataToSend, 0, sendPrefixLength);

            Byte[] operationStatusCodeBytes = BitConverter.GetBytes((int)errorStatusCode);
            Buffer.BlockCopy(operationStatusCodeBytes, 0, dataToSend, sendPrefixLength, operationStatusCodeLength);
        }
    }
}
