using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;


namespace VelmeTro.Embedded
{
    public class ConnectionServiceMode : iConnenction, iTransportPeer
    {
        private EventReceiver _eventReceiver;
        private MicLink.Callback _callback = null;

        private TransportServer _transportServer = null;
        private long _connectionID = 0;
        private IntPtr _handle = IntPtr.Zero;

        public StringBuilder _MiclinkVersion = new StringBuilder(255);

        public bool IsOpen()
        {
            // A zero handle means Open has not run or did not get a handle. Every MicLink call
            // below uses _handle, so they need IsOpen first.
            return (_handle != IntPtr.Zero);
        }

        public void Open()
        {
            if (!IsOpen())
            {
                // The receiver and its thread are built before the link is opened and the callback
                // attached, so incoming events already have a queue to go to.
                _transportServer = new TransportServer(this);
                _eventReceiver = new EventReceiver(_transportServer);
                // The callback delegate is kept in a field for as long as the link may call it.
                _callback = new MicLink.Callback(_eventReceiver.OnEvent);
                _handle = MicLink.OpenMicLink("*");
                // The connection ID is the numeric value of the handle, so it is only meaningful
                // after OpenMicLink.
                _connectionID = _handle.ToInt64();
                MicLink.GetMicLinkVersion(_MiclinkVersion, 255);
                MicLink.AttachMicLinkReceiver(_handle, _callback);
                MicLink.SendMicLink(_handle, "1000");
            }
        }

        public void SendAsync(string cmdline)
        {
            if (IsConnected())
                MicLink.SendMicLink(_handle, cmdline);
        }

        internal bool IsConnected()
        {
            if (!IsOpen())
                return false;
            int connected = MicLink.IsMicLinkConnected(_handle);
            return connected > 0;
        }

         #region Events

        public delegate void UnitTest(string pos);

        private event UnitTest FunctionKeyPressed;
        private event UnitTest FunctionKeyReleased;

        private event UnitTest DecoderStartX;
        private event UnitTest DecoderStartY;
        private event UnitTest DecoderStartZFine;
        private event UnitTest DecoderStartZCoarse;

        private event UnitTest DecoderStopX;
        private event UnitTest DecoderStopY;
        private event UnitTest DecoderStopZFine;
        private event UnitTest DecoderStopZCoarse;

        // MicLink only supports async receiving. This is why we need to convert it
        // to a syncrounus signel stream
        public void EventReceived(int cmd, string parm)
        {
            // parm is whatever Dispatch left after the five-digit code, and only its first field
            // is passed on.
            string[] e = Tools.Split(parm, " ");

            switch (cmd)
            {
                case 10000:
                    {
                        string keystatus = string.Empty;
                        if (e.Length > 0)
                            keystatus = e[0];
                        // A press with no key number is dropped even when a handler is subscribed.
                        if (FunctionKeyPressed != null && (keystatus.Length) > 0)
                            FunctionKeyPressed(keystatus);
                        break;
                    }
                case 11000:
                    {
                        string keystatus = string.Empty;
                        if (e.Length > 0)
                            keystatus = e[0];
                        if (FunctionKeyReleased != null && (keystatus.Length) > 0)
                            FunctionKeyReleased(keystatus);
                        break;
                    }
                case 20000:
                    {
                        // Decoder events pass the first field unchanged and are skipped when there
                        // is no field or no subscriber.
                        if (e.Length > 0 && DecoderStartX != null)
                            DecoderStartX(e[0]);
                        break;
                    }
                case 21000:
                    {
                        if (e.Length > 0 && DecoderStartY != null)
                            DecoderStartY(e[0]);
                        break;
                    }
                case 22000:
                    {
                        if (e.Length > 0 && DecoderStartZFine != null)
                            DecoderStartZFine(e[0]);
                        break;
                    }
                case 23000:
                    {
                        if (e.Length > 0 && DecoderStartZCoarse != null)
                            DecoderStartZCoarse(e[0]);
                        break;
                    }
                case 20001:
                    {
                        if (e.Length > 0 && DecoderStopX != null)
                            DecoderStopX(e[0]);
                        break;
                    }
                case 21001:
                    {
                        if (e.Length > 0 && DecoderStopY != null)
                            DecoderStopY(e[0]);
                        break;
                    }
                case 22001:
                    {
                        if (e.Length > 0 && DecoderStopZFine != null)
                            DecoderStopZFine(e[0]);
                        break;
                    }
                case 23001:
                    {
                        if (e.Length > 0 && DecoderStopZCoarse != null)
                            DecoderStopZCoarse(e[0]);
                        break;
                    }

            }

        }

    #endregion

        /// <summary>
        /// Subscriptions add to the multicast delegate. Subscribing the same handler twice calls it
        /// twice.
        /// </summary>
        public void SubscribeFunktionKeyPressed(UnitTest handler)
        {
            FunctionKeyPressed += handler;
        }
        public void SubscribeFunkenKeyReleased(UnitTest handler)
        {
            FunctionKeyReleased += handler;
        }

        public void SubscribeDecoderStartX(UnitTest handler)
        {
            DecoderStartX += handler;
        }
        public void SubscribeDecoderStartY(UnitTest handler)
        {
            DecoderStartY += handler;
        }
        public void SubscribeDecoderStartZFine(UnitTest handler)
        {
            DecoderStartZFine += handler;
        }
        public void SubscribeDecoderStartZCoarse(UnitTest handler)
        {
            DecoderStartZCoarse += handler;
        }


        public void SubscribeDecoderStopX(UnitTest handler)
        {
            DecoderStopX += handler;
        }
        public void SubscribeDecoderStopY(UnitTest handler)
        {
            DecoderStopY += handler;
        }
        public void SubscribeDecoderStopZFine(UnitTest handler)
        {
            DecoderStopZFine += handler;
        }
        public void SubscribeDecoderStopZCoarse(UnitTest handler)
        {
            DecoderStopZCoarse += handler;
        }


        public void ConfigureDecoders()
        {
            // Decoder n reports start as "$2n000 value" and stop as "$2n001". Index 0 maps to X, 1
            // to Y, 2 to ZFine and 3 to ZCoarse, matching the cases in EventReceived.
            MicLink.ConfigureMicLinkDecoder(_handle, 3, "$23000 %{VALUE}%", "$23001", 1.0);
            MicLink.ConfigureMicLinkDecoder(_handle, 2, "$22000 %{VALUE}%", "$22001", 1.0);
            MicLink.ConfigureMicLinkDecoder(_handle, 1, "$21000 %{VALUE}%", "$21001", 1.0);
            MicLink.ConfigureMicLinkDecoder(_handle, 0, "$20000 %{VALUE}%", "$20001", 1.0);
        }
        public void ConfigureButtons()
        {
            // Button n sends "$10000 n" on press and "$11000 n" on release, so the handlers
            // receive the button number as a string, "0" to "11".
            MicLink.ConfigureMicLinkButton(_handle, 0, "$10000 0", "$11000 0");
            MicLink.ConfigureMicLinkButton(_handle, 1, "$10000 1", "$11000 1");
            MicLink.ConfigureMicLinkButton(_handle, 2, "$10000 2", "$11000 2");
            MicLink.ConfigureMicLinkButton(_handle, 3, "$10000 3", "$11000 3");
            MicLink.ConfigureMicLinkButton(_handle, 4, "$10000 4", "$11000 4");
            MicLink.ConfigureMicLinkButton(_handle, 5, "$10000 5", "$11000 5");
            MicLink.ConfigureMicLinkButton(_handle, 6, "$10000 6", "$11000 6");
            MicLink.ConfigureMicLinkButton(_handle, 7, "$10000 7", "$11000 7");
            MicLink.ConfigureMicLinkButton(_handle, 8, "$10000 8", "$11000 8");
            MicLink.ConfigureMicLinkButton(_handle, 9, "$10000 9", "$11000 9");
            MicLink.ConfigureMicLinkButton(_handle, 10, "$10000 10", "$11000 10");
            MicLink.ConfigureMicLinkButton(_handle, 11, "$10000 11", "$11000 11");
        }

        internal EventReceiver EventReceiver
        {
            get { return _eventReceiver; }
        }
    } // ConnectionServiceMode

    // EventDispatcher and EventReceiver build from the framework's copies (its EventDispatcher.cs and
    // EventReceiver.cs); these copies stay out of the build.
#if false
    internal class EventDispatcher : IDisposable
    {
        internal delegate void Delegate(int cmdcode, string parms);

        private class DelegateContainer
        {
            private Delegate m;

            internal DelegateContainer()
            {
            }

            internal event Delegate OnEvent
            {
                add { m += value; }
                remove { m -= value; }
            }

            internal void Fire(int cmdcode, string parms)
            {
                MicLink.LogMicLink("Fire: on cmd: " + cmdcode);
                m(cmdcode, parms);
            }
        }

        private Dictionary<int, DelegateContainer> delegates;

        internal EventDispatcher()
        {
            delegates = new Dictionary<int, DelegateContainer>();
        }

        private volatile bool _disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool b)
        {
            _disposed = true;
        }

        /// <summary>
        /// Each command code gets one container, made on first use, and later delegates for the
        /// same code are chained onto it. After Dispose, Add does nothing.
        /// </summary>
        internal void Add(int cmd, EventDispatcher.Delegate delg)
        {
            if (_disposed)
                return;
            lock (delegates)
            {
                DelegateContainer t;
                if (!delegates.TryGetValue(cmd, out t))
                {
                    t = new DelegateContainer();
                    delegates.Add(cmd, t);
                }
                t.OnEvent += delg;
            }
        }

        /// <summary>
        /// After Dispose, and for empty strings, nothing is dispatched.
        /// </summary>
        internal void Dispatch(string sevent)
        {
            if (_disposed)
                return;
            if (sevent.Length == 0)
                return;
            int cmd = -1;
            string args = "";
            if (sevent[0] == '$' && sevent.Length >= 6)
            {
                // A "$" event carries a five-digit code after the "$", so "$20000 12.5" gives cmd
                // 20000 and args " 12.5", leading space included. int.Parse throws if those five
                // characters are not digits, and the exception propagates out of Dispatch.
                cmd = int.Parse(sevent.Substring(1,5));
                args = sevent.Substring(6);
            }
            else if (sevent.Length >= 5)
            {
                // Without the "$", the first five characters are the code: "21001" gives cmd 21001
                // and empty args. Strings shorter than this leave cmd at -1 and are dropped.
                cmd = int.Parse(sevent.Substring(0, 5));
                args = sevent.Substring(5);
            }

            if (cmd >= 0)
            {
                DelegateContainer c;
                lock (delegates)
                {
                    // Handlers run while the lock is held. Add called from another thread waits
                    // until Fire returns.
                    if (delegates.TryGetValue(cmd, out c))
                        c.Fire(cmd, args);
                }
            }
        }

    }

    internal class EventReceiver
    {
        private Thread thread;

        private Queue<string> eventQueue;

        private AutoResetEvent signalQueue;
        private ManualResetEvent signalShutdown;
        private WaitHandle[] signals;

        private EventDispatcher dispatcher;

        private TransportServer transportServer = null;

        private bool _disposed;

        internal EventDispatcher Dispatcher
        {
            get { return dispatcher; }
        }

        internal EventReceiver(TransportServer transportServer)
        {
            eventQueue = new Queue<string>();

            signalQueue = new AutoResetEvent(false);
            signalShutdown = new ManualResetEvent(false);

            signals = new WaitHandle[2] { signalQueue, signalShutdown };

            dispatcher = new EventDispatcher();
            this.transportServer = transportServer;

            this.thread = new Thread(new ThreadStart(this.ThreadProc));
            this.thread.Name = "HWM-EventReceiver";
            this.thread.IsBackground = true;
            this.thread.Start();
        }


        public int OnEvent(string s)
        {
            // Only "$"-prefixed strings go through the queue and the background thread. Anything
            // else goes to transportServer on the caller's thread. OnEvent always returns 1.
            if (s.StartsWith("$"))
            {
                lock (this.eventQueue)
                {
                    eventQueue.Enqueue(s);
                }
                this.signalQueue.Set();
            }
            else if (transportServer != null)
            /*
             * We now support two types of Requests through this channel
             * The internal Command processing (routed through EventQueue for some reason)
             * And the new HWM Command processing (no Queue needed)
             */
                transportServer.OnEvent(s);
            return 1;
        }

        private void ThreadProc()
        {
            try
            {
                // _disposed is also checked here so the thread stops even when signalShutdown was
                // never set.
                while (true && !_disposed)
                {
                    if (this.signalShutdown.WaitOne(0, false))
                        break;
                    // An AutoResetEvent folds several Set calls into one wake-up, so after each
                    // signal the inner loop drains the whole queue, not one item. The 1000 ms
                    // timeout lets the loop recheck _disposed and shutdown without a new event.
                    if (this.signalQueue.WaitOne(1000, false))
                    {
                        bool processing = true;
                        while (processing && !_disposed)
                        {
                            string sevent = null;

                            // Shutdown is checked before each item, so a long queue cannot hold
                            // the thread past Dispose.
                            if (this.signalShutdown.WaitOne(0, false))
                                return;

                            lock (this.eventQueue)
                            {
                                // The lock is held only to take one item. Dispatch runs outside
                                // it, so OnEvent can keep enqueuing while handlers run.
                                if (this.eventQueue.Count > 0)
                                    sevent = this.eventQueue.Dequeue();
                                else
                                    processing = false;
                            }

                            if (sevent != null)
                            {
                                MicLink.LogMicLink("evt: " + sevent);
                                this.dispatcher.Dispatch(sevent);
                            }
                        }
                    }
                }
            }
            finally
            {
                MicLink.LogMicLink("shutdown EventReceiver");
            }
        }

        protected void Dispose(bool b)
        {
            // The flag is set first, so the loops stop on their next check even if b is false.
            _disposed = true;
            if (b)
            {
                if (this.thread != null)
                {
                    this.signalShutdown.Set();
                    // The thread gets up to 3000 ms to see signalShutdown and leave its loop
                    // before it is aborted.
                    this.thread.Join(3000);
                    this.thread.Abort();
                    this.thread = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
#endif
}
