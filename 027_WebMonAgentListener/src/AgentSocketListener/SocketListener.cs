/*
 * Runs the TCP server for agents. A fixed pool of SocketAsyncEventArgs, each with a slice of one
 * shared buffer and a DataHoldingUserToken, serves one connection per object, and a semaphore caps
 * open connections at MaxClientConnections. Init must run before StartListening. Each connection
 * goes from accept, to receives until the prefix and message handlers report a complete framed
 * message, to a reply from IAgentMessageProcessor sent in BufferSize chunks. The socket is then
 * closed and the args object returns to the pool. Start and completion ticks are stamped on the
 * token for the TimeoutMonitor, which is handed CloseClientSocket as its callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WebMon.Common;
using WebMon.Common.Data;

namespace WebMon.AgentListener.AgentSocketListener
{
    [Export(typeof(ISocketListener))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SocketListener : ISocketListener, IDisposable
    {
        #region Fields

        private BufferManager theBufferManager;  // represents a large reusable set of buffers for all socket operations
        private TimeoutMonitor timeoutManager;

        private Socket listenSocket; //the socket used to listen for incoming connection requests
        private Semaphore theMaxConnectionsEnforcer; // Used to limit number of connected clients to my pre-gotten settings             

        AgentListenerSettings listenerSettings;
        IAgentMessageProcessor agentMessageProcessor;

        private ReceivePrefixHandler prefixHandler;
        private ReceiveMessageHandler messageHandler;
        /// <summary>
        /// Idle receive/send args objects. The pool starts with exactly MaxClientConnections items;
        /// one is taken per accepted connection and CloseClientSocket pushes it back.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentStack<SocketAsyncEventArgs> poolOfRecSendEventArgs;

        /// <summary>
        /// Set by StopListening so that ProcessAccept stops posting new accepts.
        /// </summary>
        private bool stopListening = false;

        #endregion Fields

        #region Constructors

        [ImportingConstructor]
        public SocketListener(IAgentListenerSettingsProvider settingsProvider, IAgentMessageProcessor agentMessageProcessor)
        {
            this.listenerSettings = settingsProvider.GetSettings();
            this.agentMessageProcessor = agentMessageProcessor;
            this.prefixHandler = new ReceivePrefixHandler(listenerSettings.MaxMessageLength);
            this.messageHandler = new ReceiveMessageHandler();

            // Example: BufferSize 4096 and OpsToPreAllocate 2 give 8192 bytes per args object, and
            // with 100 connections the buffer manager is created for 819200 bytes.
            int bytesToPreAllocatePerSAEA = listenerSettings.BufferSize * listenerSettings.OpsToPreAllocate;
            this.theBufferManager = new BufferManager(
                bytesToPreAllocatePerSAEA * listenerSettings.MaxClientConnections,
                bytesToPreAllocatePerSAEA);

            poolOfRecSendEventArgs = new System.Collections.Concurrent.ConcurrentStack<SocketAsyncEventArgs>();
            // Starts with every slot free. StartAccept takes one slot before each accept, and
            // CloseClientSocket or HandleBadAccept gives it back.
            theMaxConnectionsEnforcer = new Semaphore(listenerSettings.MaxClientConnections, listenerSettings.MaxClientConnections);

            // The monitor receives CloseClientSocket as its callback, and Init later registers
            // every pooled args object with it.
            timeoutManager = new TimeoutMonitor(CloseClientSocket, 5000, 30000);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (theMaxConnectionsEnforcer != null) theMaxConnectionsEnforcer.Dispose();
                if (listenSocket != null) listenSocket.Dispose();
                if (timeoutManager != null) timeoutManager.Dispose();
            }
        }

        #endregion Constructors

        /// <summary>
        /// Must be called once before StartListening, because ProcessAccept pops from the pool and
        /// buffers filled here.
        /// </summary>
        public void Init()
        {
            // Allocates one large byte buffer which all I/O operations use a piece of.  This gaurds 
            // against memory fragmentation
            theBufferManager.InitBuffer();

            // preallocate pool of SocketAsyncEventArgs objects
            SocketAsyncEventArgs saea;

            for (int i = 0; i < listenerSettings.MaxClientConnections; i++)
            {
                //Pre-allocate a set of reusable SocketAsyncEventArgs
                saea = new SocketAsyncEventArgs();
                //allocateBufferFromBM the buffer from the buffer pool to the SocketAsyncEventArg object
                theBufferManager.SetBuffer(saea);
                // attach a new eventhandler to the Complete I/O event
                saea.Completed += new EventHandler<SocketAsyncEventArgs>(IO_Completed);

                // The receive area begins at the args object's buffer offset and the send area
                // BufferSize bytes later, so StartReceive and StartSend switch windows with
                // SetBuffer instead of allocating.
                saea.UserToken = new DataHoldingUserToken(saea, saea.Offset, saea.Offset + listenerSettings.BufferSize, listenerSettings.ReceivePrefixLength, listenerSettings.SendPrefixLength);
                // add SocketAsyncEventArg to the pool
                poolOfRecSendEventArgs.Push(saea);
                // Every pooled args object is registered with the timeout monitor up front,
                // whether or not it is in use.
                timeoutManager.AddSAEAToMonitorableObjects(saea);
            }
        }

        /// <summary>
        /// Starts the server such that it is listening for incoming connection requests.    
        /// </summary>
        public void StartListening()
        {
            // Only the first configured address is bound; an empty list makes First throw.
            string ipAdderesString = listenerSettings.IPAddresses.First();
            IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Parse(ipAdderesString), listenerSettings.SocketListenerPort);
            listenSocket = new Socket(localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            //bind the listenSocket to the local endpoint
            listenSocket.Bind(localEndPoint);

            // start the server with a listen backlog - the maximum length of the pending connections queue.
            listenSocket.Listen(listenerSettings.Backlog);
            Log.Trace.TraceInformation("Listening at {0}", this.listenSocket.LocalEndPoint);

            // The monitor is started before the first accept is posted.
            timeoutManager.StartMonitorTimer();

            // post accepts on the listening socket
            this.StartAccept(null);
        }

        /// <summary>
        /// Stops the server.
        /// </summary>
        public void StopListening()
        {
            // Setting the flag first means any accept completing after this point does not post a
            // new one.
            stopListening = true;
            Thread.Sleep(100);
            if (listenSocket != null)
            {
                Log.Trace.TraceInformation("Stop listening at {0}", this.listenSocket.LocalEndPoint);
                listenSocket.Close();
            }
            timeoutManager.Dispose();
            // Only args objects currently in the pool are disposed; those serving open connections
            // are not in the stack at this point.
            DisposeAllSaeaObjects();
        }

        private void StartAccept(SocketAsyncEventArgs acceptEventArg)
        {
            try
            {
                if (acceptEventArg == null)
                {
                    // One accept args object is created and then reused for every accept, with
                    // only AcceptSocket cleared between uses.
                    acceptEventArg = new SocketAsyncEventArgs();
                    acceptEventArg.Completed += new EventHandler<SocketAsyncEventArgs>(AcceptEventArg_Completed);
                }
                else
                {
                    // socket must be cleared since the context object is being reused
                    acceptEventArg.AcceptSocket = null;
                }

                // Blocks the calling thread while MaxClientConnections connections are open, so a
                // pooled args object is free whenever the accept below completes.
                theMaxConnectionsEnforcer.WaitOne();
                bool willRaiseEvent;
                try
                {
                    willRaiseEvent = listenSocket.AcceptAsync(acceptEventArg);
                }
                catch (SocketException)
                {
                    // The accept was never posted, so the slot taken above is given back.
                    theMaxConnectionsEnforcer.Release();
                    throw;
                }
                // A false return means the accept finished synchronously, so no Completed event
                // fires and the result is handled here.
                if (!willRaiseEvent)
                {
                    ProcessAccept(acceptEventArg);
                }
            }
            catch (SocketException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "SocketException in StartAccept {0}", ex);
                // On a socket error, a fresh accept args object is created and accepting restarts.
                StartAccept(null);
            }
        }

        // the accept SAEA object completed its async accept
        private void AcceptEventArg_Completed(object sender, SocketAsyncEventArgs saea)
        {
            this.ProcessAccept(saea);
        }

        private void ProcessAccept(SocketAsyncEventArgs acceptSaea)
        {
            if (acceptSaea.SocketError == SocketError.Success)
            {
                // get and configure a SAEA object for receiving and Sending data
                SocketAsyncEventArgs receiveSendSaea;
                // An item is present here because the pool size matches the semaphore count and
                // CloseClientSocket pushes before it releases.
                poolOfRecSendEventArgs.TryPop(out receiveSendSaea); //Atomically tries to return an object from the top of the Concurrent Stack.

                // receiveSendSaea is taken from the pool of pre-created items before so many are not being created all the time
                // take the socket info of the sender
                receiveSendSaea.AcceptSocket = acceptSaea.AcceptSocket;
                // Start async receive.
                this.StartReceive(receiveSendSaea);
            }
            else
            {
                this.HandleBadAccept(acceptSaea);
            }

            // The same args object is passed back for the next accept, and the loop runs until
            // stopListening is set.
            if (!stopListening)
            {
                //receive the next request from client
                StartAccept(acceptSaea);
            }
        }

        /// <summary>
        /// Handles receiving data asynchronously from client socket
        /// </summary>
        /// <param name="receiveSendSaea">saea object used to handle multiple sockets for receive and send</param>
        private void StartReceive(SocketAsyncEventArgs receiveSendSaea)
        {
            try
            {
                DataHoldingUserToken receiveToken = (DataHoldingUserToken)receiveSendSaea.UserToken;
                // Each receive uses the full BufferSize window at the receive offset, so new bytes
                // always land at the start of the receive area; the prefix and message handlers
                // rely on that.
                receiveSendSaea.SetBuffer(receiveToken.bufferOffsetReceive, listenerSettings.BufferSize);
                Interlocked.Exchange(ref receiveToken.lastOperationStartTicks, DateTime.Now.Ticks); // Update last operation start time to prepare for timeout monitoring.

                // async receive operation. AcceptSocket property was set to the remote socket.
                bool willRaiseEvent = receiveSendSaea.AcceptSocket.ReceiveAsync(receiveSendSaea);
                //Socket.ReceiveAsync returns true if the I/O operation is pending. The SocketAsyncEventArgs.Completed event on the e parameter will be raised upon completion of the operation.
                //Socket.ReceiveAsync returns false if the I/O operation completed synchronously. In this case, The SocketAsyncEventArgs.Completed event on the e parameter will not be raised and the e object passed as a parameter may be examined immediately after the method call returns to retrieve the result of the operation.
                if (!willRaiseEvent)
                {
                    ProcessReceive(receiveSendSaea);
                }
            }
            catch (SocketException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "SocketException in StartReceive {0}", ex);
            }
        }

        // This method is called whenever a receive or send operation is completed on a socket 
        private void IO_Completed(object sender, SocketAsyncEventArgs saea)
        {
            DataHoldingUserToken receiveSendToken = (DataHoldingUserToken)saea.UserToken;

            // determine which type of operation just completed and call the associated handler
            switch (saea.LastOperation)
            {
                case SocketAsyncOperation.Receive:
                    ProcessReceive(saea);
                    break;
                case SocketAsyncOperation.Send:
                    ProcessSend(saea);
                    break;
                default:
                    throw new ArgumentException("The last operation completed on the socket was not a receive or send");
            }
        }

        // This method is invoked by the IO_Completed method when an asynchronous receive operation completes.     
        private void ProcessReceive(SocketAsyncEventArgs receiveSendSaea)
        {
            // check if the remote host closed the connection
            DataHoldingUserToken receiveSendToken = (DataHoldingUserToken)receiveSendSaea.UserToken;

            try
            {
                // Reset timer
                Interlocked.Exchange(ref receiveSendToken.lastOperationStartTicks, 0);

                // Ticks were zeroed just above to mark that no operation is pending. A failed
                // receive, or zero bytes, which is how a graceful close from the agent shows up,
                // ends the connection.
                if (receiveSendSaea.SocketError != SocketError.Success || receiveSendSaea.BytesTransferred == 0)
                {
                    this.CloseClientSocket(receiveSendSaea);
                    return;
                }

                // Received data returned from client.
                int remainingBytesToProcess;
                // Determine whether the receive buffer contains the full length message prefix.
                if (receiveSendToken.receivedPrefixBytesDoneCount < listenerSettings.ReceivePrefixLength)
                {
                    // Until all prefix bytes are in, the prefix handler consumes the receive. A
                    // return of 0 means nothing is left for the body yet, so another receive is
                    // posted.
                    remainingBytesToProcess = prefixHandler.HandlePrefix(receiveSendSaea, receiveSendToken, receiveSendSaea.BytesTransferred);
                    if (remainingBytesToProcess == 0)
                    {
                        this.StartReceive(receiveSendSaea);
                        return;
                    }
                }
                else
                {
                    // Prefix complete.
                    remainingBytesToProcess = receiveSendSaea.BytesTransferred;
                }

                // We have received the length prefix. Now receive the rest of the message. 
                bool isMessageNowComplete = messageHandler.HandleMessage(
                    receiveSendSaea, receiveSendToken, remainingBytesToProcess);

                if (isMessageNowComplete)
                {
                    // Continue the conversation - process message contents
                    string traceMessage = "Processing complete message received from " + receiveSendSaea.AcceptSocket.RemoteEndPoint;
                    using (new ActivityTracerScope(Log.Trace, traceMessage))
                    {
                        // The processor gets the complete message and the agent's endpoint, and
                        // its returned bytes become the reply payload.
                        byte[] message = agentMessageProcessor.ProcessMessage(receiveSendToken.GetReceivedMessage(),
                            (IPEndPoint)receiveSendSaea.AcceptSocket.RemoteEndPoint);
                        // Reset must come before SetMessageToSend, because Reset clears dataToSend
                        // along with the receive counters.
                        receiveSendToken.Reset();
                        receiveSendToken.SetMessageToSend(message);
                    }
                    // Only one request is read per connection: once the reply is fully sent,
                    // ProcessSend closes the socket.
                    this.StartSend(receiveSendSaea);
                }
                else
                {
                    // The message has not been completely received.
                    // Go back to start receive again for the rest of the message.
                    this.StartReceive(receiveSendSaea);
                }
            }
            catch (RequestProcessingException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to process data from {0}: {1}",
                    receiveSendSaea.AcceptSocket.RemoteEndPoint, ex);
                // A bad prefix or message, or a RequestProcessingException from the processor,
                // gets a reply with status InvalidRequest and no payload. Other exception types
                // are not caught here.
                receiveSendToken.Reset();
                receiveSendToken.SetErrorStatusMessageToSend(ServerStatusCodes.InvalidRequest);
                this.StartSend(receiveSendSaea);
            }
        }

        // Set data in buffer to send.
        private void StartSend(SocketAsyncEventArgs receiveSendSaea)
        {
            DataHoldingUserToken receiveSendToken = (DataHoldingUserToken)receiveSendSaea.UserToken;
            try
            {
                // At most BufferSize bytes are copied from the next unsent position into the send
                // area. Example: a 10000-byte frame with BufferSize 4096 goes out as 4096, 4096
                // and 1808 bytes when each send takes the whole window.
                if (receiveSendToken.sendBytesRemainingCount <= listenerSettings.BufferSize)
                {
                    receiveSendSaea.SetBuffer(receiveSendToken.bufferOffsetSend, receiveSendToken.sendBytesRemainingCount);
                    Buffer.BlockCopy(receiveSendToken.dataToSend, receiveSendToken.bytesSentAlreadyCount,
                        receiveSendSaea.Buffer, receiveSendToken.bufferOffsetSend, receiveSendToken.sendBytesRemainingCount);
                }
                else
                {
                    receiveSendSaea.SetBuffer(receiveSendToken.bufferOffsetSend, listenerSettings.BufferSize);
                    Buffer.BlockCopy(receiveSendToken.dataToSend, receiveSendToken.bytesSentAlreadyCount,
                        receiveSendSaea.Buffer, receiveSendToken.bufferOffsetSend, listenerSettings.BufferSize);
                }
                Interlocked.Exchange(ref receiveSendToken.lastOperationStartTicks, DateTime.Now.Ticks); //update for timeout monitoring

                bool willRaiseEvent = receiveSendSaea.AcceptSocket.SendAsync(receiveSendSaea);
                if (!willRaiseEvent)
                {
                    ProcessSend(receiveSendSaea);
                }
            }
            catch (SocketException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "SocketException in StartSend {0}", ex);
            }
        }

        // This method is invoked by the IO_Completed method when an asynchronous send completes.     
        private void ProcessSend(SocketAsyncEventArgs receiveSendSaea)
        {
            DataHoldingUserToken receiveSendToken = (DataHoldingUserToken)receiveSendSaea.UserToken;
            // Successful sending/partial sending of data.
            Interlocked.Exchange(ref receiveSendToken.lastOperationStartTicks, 0); //Reset timer

            // SendAsync may transfer fewer bytes than offered, and the rest is sent again starting
            // at bytesSentAlreadyCount.
            receiveSendToken.sendBytesRemainingCount = receiveSendToken.sendBytesRemainingCount - receiveSendSaea.BytesTransferred;

            // A send error and a finished reply both close the connection.
            if (receiveSendSaea.SocketError == SocketError.Success && receiveSendToken.sendBytesRemainingCount != 0)
            {
                receiveSendToken.bytesSentAlreadyCount += receiveSendSaea.BytesTransferred;
                this.StartSend(receiveSendSaea);
            }
            else
            {
                this.CloseClientSocket(receiveSendSaea);
            }
        }

        private void CloseClientSocket(SocketAsyncEventArgs receiveSendSaea)
        {
            DataHoldingUserToken receiveSendToken = (DataHoldingUserToken)receiveSendSaea.UserToken;
            // Locking on the args object plus the AcceptSocket null check make a second close do
            // nothing, for example one from the timeout monitor racing the I/O path. The args
            // object is therefore pushed and the semaphore released once per connection.
            bool locked = false;
            SocketAsyncEventArgs locker = receiveSendSaea;
            try
            {
                Monitor.Enter(locker, ref locked);
                if (receiveSendSaea.AcceptSocket != null)
                {
                    // close the socket associated with the client
                    try
                    {
                        receiveSendSaea.AcceptSocket.Shutdown(SocketShutdown.Both);
                    }
                    // throws if socket was already closed
                    catch (Exception e)
                    {
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Close client socket exception: {0}", e);
                    }

                    receiveSendSaea.AcceptSocket.Close();
                    receiveSendSaea.AcceptSocket = null; //make sure AcceptSocket is null to signal
                    receiveSendToken.Reset();

                    // put the SAEA back in the pool
                    poolOfRecSendEventArgs.Push(receiveSendSaea);
                    theMaxConnectionsEnforcer.Release(); // releases the semaphore once
                }
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(locker);
                }
            }
        }

        // This method is called whenever an accept operation completes with an error
        private void HandleBadAccept(SocketAsyncEventArgs acceptSaea)
        {
            // A failed accept never took a pooled args object, so only the semaphore slot is given
            // back.
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Closing bad connection from {0}", acceptSaea.AcceptSocket.RemoteEndPoint);
            acceptSaea.AcceptSocket.Close();
            acceptSaea.AcceptSocket = null;
            theMaxConnectionsEnforcer.Release();
        }

        private void DisposeAllSaeaObjects()
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Disposing server SocketAsyncEventArgs pools");
            SocketAsyncEventArgs saea;
            // Drains the stack, freeing each args object's buffer slice and detaching its
            // Completed handler before disposal. Removing a new delegate instance works because
            // delegates compare by target and method.
            while(poolOfRecSendEventArgs.TryPop(out saea))
            {
                theBufferManager.FreeBuffer(saea);
                saea.Completed -= new EventHandler<SocketAsyncEventArgs>(IO_Completed);
                saea.Dispose();
            }
        }
    }
}
