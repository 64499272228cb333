/*
 * Copies message bytes from a connection's receive area into the token's message array over as
 * many receives as it takes, and reports whether the message length declared by the prefix has
 * been reached.
 */
using System;
using System.Net.Sockets;

namespace WebMon.AgentListener.AgentSocketListener
{
    public class ReceiveMessageHandler
    {
        #region Methods

        /// <summary>
        /// Returns true only when the bytes seen so far equal the declared length exactly. Bytes
        /// beyond the declared length within one receive cause a RequestProcessingException.
        /// </summary>
        public bool HandleMessage(SocketAsyncEventArgs saea, DataHoldingUserToken receiveSendToken, int receivedBytesToProcess)
        {
            if (receiveSendToken.receivedMessageBytesDoneCount == 0)
            {
                // Create the array where we'll store the complete 
                // message now because we are at the beginning of
                // receiving this message. This array must live 
                // on beyond here until the socket operations are done.
                receiveSendToken.dataMessageReceived = new Byte[receiveSendToken.lengthOfCurrentIncomingMessage];
            }

            int totalReceiveBytesSofarCount = receivedBytesToProcess + receiveSendToken.receivedMessageBytesDoneCount;
            if (totalReceiveBytesSofarCount > receiveSendToken.lengthOfCurrentIncomingMessage)
            {
                throw new RequestProcessingException("The message is invalid. Expected length {0} but received {1}",
                    receiveSendToken.lengthOfCurrentIncomingMessage, totalReceiveBytesSofarCount);
            }

            // On completion receivedMessageBytesDoneCount is not advanced, because SocketListener
            // resets the token right after processing the message.
            if (totalReceiveBytesSofarCount == receiveSendToken.lengthOfCurrentIncomingMessage) // Received the whole message
            {
                Buffer.BlockCopy(saea.Buffer, receiveSendToken.receiveMessageOffset, receiveSendToken.dataMessageReceived,
                    receiveSendToken.receivedMessageBytesDoneCount, receivedBytesToProcess);
                return true;
            }
            else // Not finished receiving message.
            {
                Buffer.BlockCopy(saea.Buffer, receiveSendToken.receiveMessageOffset, receiveSendToken.dataMessageReceived,
                    receiveSendToken.receivedMessageBytesDoneCount, receivedBytesToProcess);

                // Change the offset to received at the beginning of buffer.
                if (receiveSendToken.receivedMessageBytesDoneCount == 0)
                {
                    // After the first chunk, later receives land at the start of the receive area,
                    // so copying must start there rather than after the prefix. Example: with a
                    // 4-byte prefix, a 100-byte message and a first receive of 50 bytes, 46 bytes
                    // are copied from offset+4 and the next receive is copied from offset.
                    receiveSendToken.receiveMessageOffset = receiveSendToken.bufferOffsetReceive;
                }

                receiveSendToken.receivedMessageBytesDoneCount += receivedBytesToProcess;
                return false;
            }
        }

        #endregion //Methods

    }
}
