using System;
using System.Collections.Generic;

using System.Threading;

namespace VelmeTro.Embedded
  {
    /// <summary>The peer a TransportServer sends its replies through: the Connection of the hardware
    /// model or the service mode's ConnectionServiceMode.</summary>
  interface iTransportPeer
    {
    void SendAsync(string cmdline);
    }

    /// <summary>
    /// This class recieves requests,
    /// puts them into a queue and works them off.
    ///
    /// Events must be pushed into the queue by the application,
    /// the string that is passed to the OnEvent method.
    ///
    /// This class instanciates a own thread for working.
    /// </summary>
  class TransportServer
    {
    Thread thread;
    Queue<string> eventQueue;

    AutoResetEvent signalQueue;
    ManualResetEvent signalShutdown;
    WaitHandle[] signals;

    iTransportPeer connection;

    /// <summary>Constructor of the class. It uses some ressources that are released by calling <code>Dispose</code>.
    /// note: The constructor does not instanciate the peer. It uses reference to the peer.
    /// The peer must be instanciated before calling the constructor and it must be released after
    /// calling Dispose of this class.
     ///</summary>
    internal TransportServer(iTransportPeer connection)
      {
      eventQueue = new Queue<string>();

      signalQueue = new AutoResetEvent(false);
      signalShutdown = new ManualResetEvent(false);

      this.connection = connection;
      signals = new WaitHandle[] { signalQueue, signalShutdown };

      thread = new Thread(ThreadProc);
      thread.Name = "HWM-TransportServer";
      thread.IsBackground = true;
      thread.Start();
      }


    /// <summary>This event is called by MicLink protocol in MIC with the result of an event.
    /// </summary>
    /// <param name="s">the event.</param>
    public int OnEvent(string s)
      {
      // Only strings starting with "!" are queued, without that character; all others are ignored,
      // and 1 is returned either way.
      if (s.StartsWith("!"))
        {
        lock (eventQueue)
          {
          eventQueue.Enqueue(s.Substring (1));
          }
        // An AutoResetEvent merges several Sets into one wake-up, so the worker drains the whole
        // queue on each signal.
        signalQueue.Set();
        }
      return 1;
      }


    //-------------------------------------------------------
    // IMPLEMENTATION
    //-------------------------------------------------------
 

    void ThreadProc()
      {

      while (true)
        {
        if (signalShutdown.WaitOne(0, false))
          {
          MicLink.LogMicLink("shutdown TransportServer");
          return;
          }
        // The one second timeout lets the worker notice shutdown at least once a second while
        // idle.
        if (signalQueue.WaitOne(1000, false))
          {
          bool eventsOnQueue = true;
          while ((eventsOnQueue))
            {
            string e = null;
            
            // Shutdown is checked between items, so requests still queued at Dispose are not
            // worked off.
            if (signalShutdown.WaitOne(0, false))
              {
              MicLink.LogMicLink("shutdown TransportServer");
              return;
              }

            // The lock covers only the dequeue; work runs outside it so OnEvent is not blocked
            // while a reply is sent.
            lock (eventQueue)
              {
              if (eventQueue.Count > 0)
                {
                e = eventQueue.Dequeue();
                }
              else
                {
                eventsOnQueue = false;
                continue;
                }
              }
            if (e != null)
              {
              MicLink.LogMicLink("server: " + e);
              work(e);
              }

            }//while (eventsOnQueue) 
          }
        }
      }


    private void work(string s)
      {
      // Needs '>' at index 6 and a payload after it. For "AB.CD.>xyz" the reply starts "CD0AB <"
      // followed by the reply for "xyz".
      if ((s.Length > 7) && (s[6] == '>'))
        {
        string replyOk;
        replyOk = s.Substring(3, 2) + "0" + s.Substring(0, 2) + " <" + GetReply(s.Substring(7));

        MicLink.LogMicLink("server reply: " + replyOk);
        if (connection != null)
          {
            connection.SendAsync(replyOk);
          }

        }
      }


    private string GetReply(string s)
      {
      // Payloads shorter than five characters are answered with "99999 !".
      if (s.Length < 5)
        {
        return "99999 !";
        }

      string reply = s;
      
      // Characters 3 and 4 select the command: "02" adds the version string to the first five
      // characters, "10" returns only those five, anything else echoes the payload.
      if (s.Substring(3,2) == "02")
        {
        reply = s.Substring(0,5) + " PANEL.HEX V00.01";
        
        return reply;
        }


      if (s.Substring(3,2) == "10")
        {
        reply = s.Substring(0,5);
        
        return reply;
        }

      return reply;
      }

  
   //-------------------------------------------------------
    // .Net standard for objects that have a thread owned.
    // Dispose releases all unmanaged resources.
    // This does not include the peer, which is not created here.
    // It releases the thread.

    /// <summary>Releases all reources acquired by this class, in particular the thread and all other operating
    /// system resources. After calling this method, no other method of this class may ne called.
    /// note: This also means, that all methods int his class must ensure, that the program does not crash if they are called after Dispose.
    /// In this case they must return properly as if the class was freshly constructed.
     ///</summary>
    public void Dispose()
      {
      // Join gives the worker up to three seconds to see the shutdown signal before Abort ends it;
      // clearing thread makes repeated calls do nothing.
      if (thread != null)
        {
        signalShutdown.Set();
        thread.Join(3000);
        thread.Abort();
        thread = null;
        }
      }
    }
  }
