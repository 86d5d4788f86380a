/*
 * Sends command packets to the scanner over the stream and blocks the caller until the packet
 * receiver delivers a matching reply or a one-shot timer fires. Packets that are not the awaited
 * reply, such as unsolicited scans, are queued and handed to Received subscribers on a separate
 * event thread. Because one command is pending at a time, Execute rejects overlapping calls
 * through fBusy. Version, serial number, carrier, transponder selection and discovery are all
 * built on ExecuteCommand. Dispose closes the stream, stops the receiver and wakes the event
 * thread so that it exits.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using CYNENIA.IO;
using CYNENIA.RFID;

namespace CYNENIA.Handscanner {

    /// •<summary>
    /// Handscanner reader.
    /// </summary>
	public partial class Reader : IDisposable, CYNENIA.RFID.IReader {

        /// •<summary>
        /// Internal - received event handler.
        /// </summary>
        private ReceivedEventHandler receivedEvent;

        /// •<summary>
        /// Channel to reader.
        /// </summary>
		protected Stream mStream;

        /// •<summary>
        /// Packet receiver for listening to packets coming from the reader.
        /// </summary>
		protected PacketReceiver mListener;

		/// •<summary>
		/// Used to make threads wait.
		/// </summary>
		protected ManualResetEvent mWait;

		/// •<summary>
		/// Used to control timeouts.
		/// </summary>
		private Timer mTimer;

		/// •<summary>
		/// Last command sent.
		/// </summary>
		protected CYNENIAPacket mCommand;

		/// •<summary>
		/// Last response received.
		/// </summary>
		protected CYNENIAPacket mResponse;

		/// •<summary>
		/// Ensures we don't process a command until we have received the reply to the last one.
		/// </summary>
		protected bool fBusy;

		/// •<summary>
		/// Used to queue up incoming packets so the event can be raised on a separate thread.
		/// </summary>
		protected Queue mQueue;

		/// •<summary>
		/// Set when a packet is received so the event can be raised on the thread.
		/// </summary>
		protected AutoResetEvent mWaitEvent;

		/// <summary>
		/// Set at the end of every Dispose call, and checked by Execute so that no command is sent
		/// after disposal.
		/// </summary>
		private bool disposedValue = false; // To detect redundant calls

		/// •<summary>
		/// Reader setup.
		/// </summary>
		protected Settings mSettings;

		/// •<summary>
		/// Transponder controller.
		/// </summary>
		protected ITransponder mTransponder;

        /// •<summary>
        /// Called when a non-reply packet is received.
        /// </summary>
        public event ReceivedEventHandler Received {
		    // Synchronized on an instance accessor locks the instance, so handlers added or
		    // removed from different threads are not lost.
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { receivedEvent += value; }
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { receivedEvent -= value; }
		}

        /// •<summary>
        /// Raise the <see cref="Received"/> event.
        /// </summary>
        /// •<param name="args">Data packet args.</param>
		protected virtual void OnDataPacket(ReceivedEventArgs args) {
            // This runs on the event thread from WaitEventThread, never on the packet receiver
            // thread.
            if (receivedEvent != null) {
				receivedEvent(this,args);
			}
		}

		/// •<summary>
		/// Runs on a separate thread and raises the data packet event every time it is signalled by the packet receiver thread.
		/// </summary>
		protected void WaitEventThread() {
			// The queue and wait event are created by the constructor and cleared in the
			// finally block, so they are gone once the loop ends.
			AutoResetEvent waitEvent = mWaitEvent;
			try {
				// Dispose nulls mListener and then sets mWaitEvent, which wakes WaitOne so that
				// this condition ends the loop.
				while( mListener != null) {
					waitEvent.WaitOne();
					// An AutoResetEvent merges several Set calls into one wake-up, so the whole
					// queue is drained on each pass.
					while( mQueue.Count > 0) {
						try {
							OnDataPacket((ReceivedEventArgs)mQueue.Dequeue());
						}
						catch( Exception ex) {
							// A failing subscriber is only logged, so the loop goes on delivering
							// later packets.
							Console.WriteLine(ex.Message);
						}
					}
				}
			}
			catch( Exception ex) {
				// Any other failure, for example in WaitOne, ends the thread wrapped in an
				// ApplicationException.
				throw new ApplicationException("Handscanner Event Thread Critical Error",ex);
			}
			finally {
				mQueue = null;
				mWaitEvent = null;
			}
		}

		/// •<summary>
		/// Signal the packet received event thread that a packet has been received.
		/// </summary>
		/// •<param name="ev">Event arguments.</param>
		protected void RaiseDataPacketEvent(ReceivedEventArgs ev) {
			// Enqueue comes before Set so the woken event thread finds the item.
			mQueue.Enqueue(ev);
			mWaitEvent.Set();
		}


        /// <summary>
        /// Takes the stream and closes it in Dispose. Besides the CYNENIA token reader, PDF417 and
        /// string readers are added so barcode scans are parsed too. The timer and wait event are
        /// created, and the event thread started, after the receiver is already running.
        /// </summary>
        public Reader(Stream connection) {
			mStream = connection;
			mQueue = new Queue();
			mWaitEvent = new AutoResetEvent(false);
			mListener = new PacketReceiver(mStream,new CYNENIATokenReader());
            mListener.AddReader(new PDF417DataPacket(null));
            mListener.AddReader(new StringTokenReader());
            mListener.Received += new ReceivedEventHandler(mListener_Received);
			mListener.Start();
			mWait = new ManualResetEvent(false);
			// Created disarmed; with an infinite period it fires at most once per StartTimeout.
			mTimer = new Timer(new TimerCallback(Wait_Timeout),null,Timeout.Infinite,Timeout.Infinite);
			Thread newThread = new Thread(new ThreadStart(WaitEventThread));
			newThread.Start();
		}

		/// •<summary>
		/// Start communication timeout.
		/// </summary>
		/// •<param name="timeout">Milliseconds delay before timeout.</param>
		protected void StartTimeout(int timeout) {
			// One-shot: the period stays infinite, so Wait_Timeout runs once unless StopTimeout
			// disarms it first.
			mTimer.Change(timeout,Timeout.Infinite);
		}

		/// •<summary>
		/// Stop communcation timeout.
		/// </summary>
		protected void StopTimeout() {
			mTimer.Change(Timeout.Infinite,Timeout.Infinite);
		}

        /// •<summary>
        /// Send command and wait for a response.
        /// </summary>
        /// •<param name="command">Command to send.</param>
        /// •<returns>Response or null if no response received before 1 second.</returns>
        public CYNENIAPacket Execute(CYNENIAPacket command) {
			return Execute(command, 1000);
        }

		/// •<summary>
		/// Send command and wait for a response.
		/// </summary>
		/// •<param name="command">Command to send.</param>
		/// •<param name="timeout">Time to wait.</param>
		/// •<returns>Response or null if no response received before the timeout.</returns>
		public CYNENIAPacket Execute(CYNENIAPacket command,int timeout) {
            if (command == null) throw new ArgumentNullException("command");
			if(disposedValue) {
				throw new ObjectDisposedException(String.Empty);
			}
			lock(this) {
				if(fBusy) {
					throw new InvalidOperationException("Busy");
				}
				fBusy = true;
			}
			try {
				mCommand = command;
				mResponse = null;
				mWait.Reset();
				command.WriteToAndSend(mStream);
				// Both a matching reply (mListener_Received) and the timer (Wait_Timeout) set
				// mWait. After a timeout mResponse is still null, so null is returned.
				StartTimeout(timeout);
				mWait.WaitOne();
				StopTimeout();
				fBusy = false;
			    return mResponse;
			}
			catch( Exception) {
			    throw;
			}
			finally {
				// Clears the busy flag even when sending or waiting throws.
				fBusy = false;
			}
		}


		/// •<summary>
		/// Send a command and throw an exception if the reply has an error.
		/// </summary>
		/// •<param name="command">Command.</param>
		/// •<returns>Response.</returns>
		public CYNENIAPacket ExecuteCommand(CYNENIAPacket command) {
			// A null response, meaning a timeout, and a reply whose OptionFlags is 0xFF both
			// become a CYNENIAResponseException; only the latter carries the response.
			CYNENIAPacket response = Execute(command);
			if( response == null) {
				throw new CYNENIAResponseException(null);
			}
			if( response.OptionFlags == 0xFF ) {
				throw new CYNENIAResponseException(response);
			}
			return response;
		}

		/// •<summary>
		/// Clean up.
		/// Check for <see cref="disposedValue"/> and <see cref="mStream"/> and make sure the COM port is closed.
		/// </summary>
		/// •<param name="disposing"></param>
        protected virtual void Dispose(bool disposing) {
            // Each step is wrapped in try/finally so its field is nulled even if closing or
            // terminating throws. Nulling mListener and then setting mWaitEvent lets
            // WaitEventThread leave its loop. The timer is disposed only on the first call.
            if (!this.disposedValue) {
                if (this.mStream != null) {
					try {
						this.mStream.Close();
					}
					finally {
						this.mStream = null;
					}
					try {
                        if (this.mListener != null)
                        {
                            this.mListener.Terminate();
                        }
					} finally { 
						this.mListener = null;
					}
                    try {
                        if (this.mWaitEvent != null) {
                            this.mWaitEvent.Set();
                        }
                    }
                    finally {
                        this.mWaitEvent = null;
                    }
                }

				mTimer.Dispose();
            }
			this.disposedValue = true;
        }

		/// •<summary>
		/// Dispose.
		/// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		/// •<summary>
		/// Listener event handler.
		/// Checks for CYNENIA packets and used them to set the command response event.
		/// </summary>
		/// •<param name="source">Objects causing event.</param>
		/// •<param name="ev">Packet event argument.</param>
		private void mListener_Received(object source, ReceivedEventArgs ev)
		{
            try {
			    bool raiseevent = false;
			    // A reply is a CYNENIA packet with the same Command and Destination as the last
			    // command sent. mCommand is not cleared after Execute returns, so a late reply
			    // matching it is still taken as the response. When raiseevent becomes true, the
			    // packet is consumed as the response and is not raised as an event.
			    if( ev.DataPacket is CYNENIAPacket && mCommand != null) {
				    CYNENIAPacket cyneniaPacket = (CYNENIAPacket)ev.DataPacket;
				    if( cyneniaPacket.Command == mCommand.Command && cyneniaPacket.Destination == mCommand.Destination) {
					    mResponse = (CYNENIAPacket)ev.DataPacket;
					    mWait.Set();
					    raiseevent = true;
				    }
                }
			    if( ! raiseevent) {
                    RaiseDataPacketEvent(ev);
			    }
            }
            catch( Exception ex) {
                // Exceptions are logged and swallowed so the receiver keeps delivering packets.
                Console.WriteLine(ex.Message);
            }
		}

		/// •<summary>
		/// Called when a timeout occurs.
		/// </summary>
		/// •<param name="state"></param>
		private void Wait_Timeout(Object state) {
			// Releases Execute without a response, so it returns null.
			mWait.Set();
		}
		
		/// •<summary>
		/// Read firmware version from reader.
		/// </summary>
		/// •<returns>Firmware version.</returns>
		public string Version() {
		    // Parameters 0 to 2 hold the firmware parts and 3 to 5 the bootloader parts, each
		    // printed in reverse order as two hex digits. For example, parameters 05 02 01 give
		    // "Firmware v01.02,05". At least six bytes are required.
		    CYNENIAPacket response = ExecuteCommand(new CYNENIAPacket(0x01,0x01));
		    byte[] parameters = response.Parameters;
            return String.Format("Firmware v{0:X2}.{1:X2},{2:X2} Bootloader v{3:X2}.{4:X2}.{5:X2}",parameters[2],parameters[1],parameters[0],parameters[5],parameters[4],parameters[3]);	
        }

        /// •<summary>
        /// Read serial number from reader.
        /// </summary>
        /// •<returns>Serial number.</returns>
        public string SerialNumber() {
            CYNENIAPacket response = ExecuteCommand(new CYNENIAPacket(0x01,0x01));
            byte[] parameters = response.Parameters;
            // Every parameter byte is decoded as ASCII, and surrounding whitespace is removed.
            return System.Text.Encoding.ASCII.GetString(parameters,0,parameters.Length).Trim();
        }

        /// •<summary>
        /// Reader setup.
        /// </summary>
        public Settings Settings {
            get {
				// Created once on first access and then shared by all callers.
				if(mSettings == null) {
					mSettings = new Settings(this);
				}
                return mSettings;
            }
        }

        /// •<summary>
        /// Turn the carrier on or off.
        /// </summary>
        public bool CarrierIsOn {
            get {
                throw new NotSupportedException();
            }
            set {
				// The carrier is switched with parameter 0x00 for off or 0x01 for on; the getter
				// is not supported.
				byte onoff = 0x0;
				if( value ) {
					onoff = 0x01;
				}
		        ExecuteCommand(new CYNENIAPacket(0x01,0x10,onoff));
            }
        }

        /// •<summary>
        /// Selected (and locked) transponder.
        /// </summary>
        public ITransponder SelectedTransponder {
            get {
            	return mTransponder;
            }
            set {
				// Assigning the same instance does nothing. Otherwise the current transponder is
				// always deselected first, so after a failed selection none is selected.
				if(mTransponder == value) {
					return;
				}
				if(mTransponder != null) {
					mTransponder.Deselect();
					mTransponder = null;
				}
				if(value == null) {
					return;
				}
				if(value is ISO15693Transponder) {
					try {
						// The identifier is cloned before it is reversed so the transponder's own
						// array keeps its order. The reversed bytes are sent as the select
						// parameter.
						byte[] id = (byte[])value.UniqueIdentifier.Clone();
						Array.Reverse(id,0,id.Length);
						ExecuteCommand(new CYNENIAPacket(0x04,0x25,0x4a,id));
						mTransponder = value;
						((ISO15693Transponder)mTransponder).reader = this;
					}
					catch(ResponseException ex) {
						// mTransponder stays null here because it is assigned only after the
						// command succeeds.
						throw new NotSelectedException("Failed to select transponder",ex);
					}
				}
				else {
					throw new CYNENIA.RFID.NotSelectedException("Transponder not supported");
				}
            }
        }

		/// •<summary>
		/// Search for tags.
		/// </summary>
		/// •<returns>Array of transponders.</returns>
		public ITransponder[] DiscoverTransponders() {
		    // A new searcher is used on each call. The boolean from FindTransponders is ignored,
		    // so tags found before the depth limit are still returned.
		    SearchTransponders searcher = new SearchTransponders(this);
			searcher.FindTransponders();
			ArrayList ar = searcher.FoundTransponders;
			return (ISO15693Transponder[])ar.ToArray(typeof(ISO15693Transponder));
		}

        /// •<summary>
        /// Is the reader connection currently open and ok.
        /// </summary>
        public bool IsConnected {
            get {
				return true;
            }
        }

        /// •<summary>
        /// Unique reader identifier.
        /// </summary>
        public string UniqueIdentifier {
			get {
			    // Each access queries the device again through SerialNumber.
			    return SerialNumber();
			}
        }

        /// •<summary>
        /// Human readable product name.
        /// </summary>
        public string ProductName {
            get {
                return "1062 RFID Handscanner";
            }
        }
	}
}
