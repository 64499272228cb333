/*
 * Collects a connection's length prefix, possibly across several receives, and rejects decoded
 * lengths outside 1..maxMessageSize. It returns how many bytes of the current receive belong to
 * the message body. It also moves the token's receiveMessageOffset so that both it and
 * ReceiveMessageHandler read from where those bytes sit in the receive area.
 */
using System;
using System.Linq;
using System.Net.Sockets;


namespace WebMon.AgentListener.AgentSocketListener
{
    public class ReceivePrefixHandler
    {
        /// <summary>
        /// Upper bound for the decoded message length, taken from MaxMessageLength.
        /// </summary>
        private int maxMessageSize;

        public ReceivePrefixHandler(int maxMessageSize)
        {
            this.maxMessageSize = maxMessageSize;
        }

        /// <summary>
        /// Process the prefix from the message.
        /// </summary>
        /// <param name="saea"></param>
        /// <param name="receiveSendToken"></param>
        /// <param name="receivedBytesToProcess"></param>
        /// <returns></returns>
        public int HandlePrefix(SocketAsyncEventArgs saea, DataHoldingUserToken receiveSendToken, int receivedBytesToProcess)
        {
            int remainingBytesToProcess;

            // Get how many bytes we are missing to make a complete prefix.
            // This means how many bytes we have left to get into 
            // receiveSendToken.byteArrayForPrefix.
            int bytesRemainingInPrefix =
                (receiveSendToken.receivePrefixLength - receiveSendToken.receivedPrefixBytesDoneCount);
            // If we do not have enough bytes to complete the prefix, we 
            // just record how many bytes we have processed for it and update
            // the index saying where the next receive will go.
            if (receivedBytesToProcess < bytesRemainingInPrefix)
            {
                // Reset offset so next receive will write at beginning of the buffer.
                // So if we had moved the offset(receiveMessageOffset) to account for 
                // previous partially received prefix before, we go back to beginning.
                // this time.
                Buffer.BlockCopy(saea.Buffer, (receiveSendToken.receiveMessageOffset - bytesRemainingInPrefix), receiveSendToken.byteArrayForPrefix, receiveSendToken.receivedPrefixBytesDoneCount, receivedBytesToProcess);
                // Example with a 4-byte prefix: a first receive of 1 byte is copied from the
                // area's start, the done count becomes 1, and receiveMessageOffset drops from
                // start+4 to start+3. Next time, start+3 minus the 3 missing bytes again points at
                // the area's start, which is where the next receive lands.
                receiveSendToken.receivedPrefixBytesDoneCount += receivedBytesToProcess;
                remainingBytesToProcess = 0;

                // Position for new data passed in from the TCP stream.
                receiveSendToken.receiveMessageOffset = receiveSendToken.receiveMessageOffset - receivedBytesToProcess;
            }
            else //Normal flow of control. This results in the whole prefix being received.
            {
                Buffer.BlockCopy(saea.Buffer, (receiveSendToken.receiveMessageOffset - bytesRemainingInPrefix), receiveSendToken.byteArrayForPrefix, receiveSendToken.receivedPrefixBytesDoneCount, bytesRemainingInPrefix);
                receiveSendToken.receivedPrefixBytesDoneCount = receiveSendToken.receivePrefixLength;

                // The length is read as a 32-bit integer, in the machine's byte order, from the
                // first four prefix bytes.
                receiveSendToken.lengthOfCurrentIncomingMessage = BitConverter.ToInt32(receiveSendToken.byteArrayForPrefix, 0);
                // Zero, negative and over-maximum lengths throw RequestProcessingException, which
                // SocketListener turns into an InvalidRequest reply.
                if (receiveSendToken.lengthOfCurrentIncomingMessage <= 0)
                {
                    throw new RequestProcessingException("The message prefix is invalid: " + receiveSendToken.lengthOfCurrentIncomingMessage);
                }
                if (receiveSendToken.lengthOfCurrentIncomingMessage > maxMessageSize)
                {
                    throw new RequestProcessingException("The message size {0} exceeds the maximum length allowed {1}",
                        receiveSendToken.lengthOfCurrentIncomingMessage, maxMessageSize);
                }

                // remainingBytesToProcess is the number of bytes that are part of the actual message, 
                // as opposed to being part of the prefix.
                remainingBytesToProcess = receivedBytesToProcess - bytesRemainingInPrefix;
                // If the receive ended exactly at the prefix end, the body arrives in the next
                // receive at the area's start. Otherwise receiveMessageOffset already equals start
                // plus the bytes that completed the prefix, which is where the body begins.
                if (remainingBytesToProcess == 0)
                {
                    // This is now receiving into the message, so it is time to update 
                    // receiveMessageOffset to the offset used for the message
                    receiveSendToken.receiveMessageOffset = receiveSendToken.bufferOffsetReceive;
                }
            }

            return remainingBytesToProcess;
        }
    }
}
