using System;
using System.Threading;
using System.Collections.Generic;


namespace VelmeTro.Embedded {
	/// <summary>
	/// This class is evil: it receives events and stores them in a queue, while a
	/// separate thread fires the events. Deadlock could happen anywhere, and we can't
	/// do much about it, unless we wrap every call on that thread with code that decides
	/// whether its time to wait or behave differently.
	/// </summary>
	internal class EventReceiver {
		private Thread thread;
		private Queue<String> eventQueue;
		private AutoResetEvent signalQueue;
		private ManualResetEvent signalShutdown;
		private WaitHandle[] signals;

		private EventDispatcher dispatcher;
		internal EventDispatcher Dispatcher {
			get {
				return dispatcher;
			}
		}

		private TransportServer transportServer;
		private bool _disposed;

		#region Constructors and Destructor
		internal EventReceiver(TransportServer transportServer) {
			eventQueue = new Queue<string>();
			signalQueue = new AutoResetEvent(false);
			signalShutdown = new ManualResetEvent(false);
			signals = new WaitHandle[] { signalQueue, signalShutdown };

			dispatcher = new EventDispatcher();

			this.transportServer = transportServer;

			// start thread
			thread = new Thread(new ThreadStart(ThreadProc));
			thread.Name = "HWM-EventReceiver";
			// Background thread, so it does not keep the process alive when Dispose is never
			// called.
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Only "$" messages are queued for the worker thread. Others go straight to
		/// transportServer on the caller's thread, or are dropped when it is null. Always returns
		/// 1.
		/// </summary>
		public int OnEvent(String s) {
			if (s.StartsWith("$")) {
				lock (eventQueue) {
					eventQueue.Enqueue(s);
				}

				// An AutoResetEvent merges several Sets into one, so the worker drains the whole
				// queue on each signal.
				signalQueue.Set();
			} else if (transportServer != null) {
				transportServer.OnEvent(s);
			}

			return 1;
		}

		private void ThreadProc() {
			try {
				while (!_disposed) {
					// check signalShutdown
					if (signalShutdown.WaitOne(0, false)) {
						break; // Event is set!
					}

					// The one-second timeout lets the loop recheck _disposed without a shutdown
					// signal.
					if (signalQueue.WaitOne(1000, false)) {
						bool keepRunning = true;
						while (keepRunning && !_disposed) {
							String readEvent = null;
							// check eventQueue
							if (signalShutdown.WaitOne(0, false)) {
								return; // Event is set!
							}

							lock (eventQueue) {
								if (eventQueue.Count > 0) {
									readEvent = eventQueue.Dequeue();
								} else {
									keepRunning = false;
								}
							}

							if (readEvent != null) {
								MicLink.LogMicLink("evt: " + readEvent);
								try {
									dispatcher.Dispatch(readEvent);
								} catch (Exception ex) {
									MicLink.LogMicLink("event handler failed: " + ex);
								}
							}

						}
					}
				}
			} finally {
				MicLink.LogMicLink("shutdown EventReceiver");
			}
		}

		/// <summary>
		/// Waits up to three seconds for a running handler. A handler that hangs longer has its
		/// thread aborted rather than blocking disposal.
		/// </summary>
		protected void Dispose(Boolean b) {
			_disposed = true;
			bool wait_success = false;
			if (b) {
				if (thread != null) {
					signalShutdown.Set();
					wait_success = thread.Join(3000);
					if (!wait_success) {
						thread.Abort();
					}
					thread = null;
				}
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
