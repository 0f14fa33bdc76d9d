/*
 * Appends XML-like entries to a fixed log file on the device, each wrapped in an entry element
 * that carries the local time, the managed thread id and an optional escaped category. The writing
 * methods first build a whole entry in a fresh InternalOfflineFileWriter, then pass it to
 * WriteInternal. Under the shared lock, WriteInternal opens the file for append, copies the
 * buffered bytes in one step and closes the file again. Entries written through this class
 * therefore do not interleave, and the file is not held open between writes. Nothing is written
 * while AppSettings.EnableLogHWM is false.
 */
namespace VelmeTro.Embedded
{
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using VelmeTro.WinCE.HelperClasses;
    
    // Logging class to create 'HWModel.log'
    internal class LogFile
    {
        // singleton private members
        private static LogFile _instance;
        private string _fileName = @"\FFSDISK\leicatpc\HWModel.log";
        /// <summary>
        /// Non-null only between Open and Close, and both run inside the lock in WriteInternal.
        /// </summary>
        private Stream _file;
        /// <summary>
        /// Guards _file and the open-copy-close sequence, and is handed out through SyncRoot.
        /// </summary>
        private readonly object _syncroot = new object();
        
        // properties -------------------------------------------------------------------
        public static LogFile Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LogFile();
                }
                return _instance;
            }
        }

        // Encoding (always UTF-8)
        public Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }

        // Object for locking
        public Object SyncRoot
        {
            get
            {
                return _syncroot;
            }
        }

        private LogFile()
        {
        }

        // methods ----------------------------------------------------------------------

        public void WriteLine(Object o)
        {
            // A null object is dropped rather than logged as an empty entry.
            if (o == null) return;
            WriteLineInternal(o, null);
        }

        public void WriteLine(Object o, String category)
        {
            if (o == null) return;
            WriteLineInternal(o, category);
        }

        public void Information(String message)
        {
            WriteLineInternal(message, "Information");
        }

        public void WriteException(Exception ex)
        {
            if (!AppSettings.EnableLogHWM) return;

            // The entry is built before any locking, so only the copy to the file has to be
            // serialized.
            var w = new InternalOfflineFileWriter(Encoding);
            WriteEntryStart(w, null);
            w.WriteLine("<exception type=\"{0}\">", ex.GetType().Name);
            w.WriteLine(ex.ToString().Trim('\r', '\n'));
            w.WriteLine("</exception>");
            WriteEntryEnd(w);
            WriteInternal(w);
        } 


        // internal  ----------------------------------------------------------------------
        private void WriteLineInternal(Object o, String category)
        {
            if (!AppSettings.EnableLogHWM) return;

            var w = new InternalOfflineFileWriter(Encoding);
            WriteEntryStart(w, category);
            // Trimming leading and trailing CR/LF keeps the closing tag on its own line instead of
            // after a blank one.
            w.WriteLine(o.ToString().Trim('\r', '\n'));
            WriteEntryEnd(w);
            WriteInternal(w);
        }

        internal void WriteInternal(StreamWriter w)
        {
            if (!AppSettings.EnableLogHWM) return;

            try
            {
                // Flushing moves the writer's pending text into its base stream; without it the
                // end of the entry could be missing from the copy.
                w.Flush();

                // The cast below requires a MemoryStream base stream. Any exception from the cast,
                // opening or copying is swallowed by the empty catch, and that entry is lost.
                lock (_syncroot)
                {
                    Open();
                    try
                    {
                        ((MemoryStream)w.BaseStream).WriteTo(_file);
                    }
                    finally
                    {
                        Close();
                    }
                }
            }
            catch
            {
            }   
        } 

        // entry is a single log block
        private static void WriteEntryStart(TextWriter w, string category)
        {
            if (!AppSettings.EnableLogHWM) return;

            string cat = "";
            // A null or empty category leaves the attribute out entirely.
            if (category != null && category.Length > 0)
                cat = " category=\"" + EscapeAttributeValue(category) + "\"";

            // The thread id is zero-padded hex, so id 26 becomes "0x0000001A".
            w.WriteLine("<entry time=\"{0}\" thread=\"{1}\"{2}>",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,ffff"),
                "0x" + Thread.CurrentThread.ManagedThreadId.ToString("X8"),
                cat);
        }

        private static string EscapeAttributeValue(string s)
        {
            // The percent sign is replaced first so the "%22" produced next is not escaped again.
            // For example, a"b% becomes a%22b%25.
            return s.Replace("%", "%25").Replace("\"", "%22");
        }

        private static void WriteEntryEnd(TextWriter w)
        {
            if (!AppSettings.EnableLogHWM) return;

            w.WriteLine("</entry>");
        }

        private void Open()
        {
            if (_file == null)
            {
                // Append creates the file if it is missing and writes at its end. ReadWrite
                // sharing lets other handles open the file meanwhile.
                _file = new FileStream(
                    _fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            }
        }

        private void Close()
        {
            if (_file == null) return;
            // Flush and close failures are ignored so _file is still reset, and the next Open
            // starts with a new stream.
            try { _file.Flush(); } catch { }
            try { _file.Close(); } catch { }
            _file = null;
        }

        // log stuff for dispatcher with a object instance name
        public static void LogEvent(int cmd, String parm, Object obj, String a, String b)
        {
            if (!AppSettings.EnableLogHWM) return;
#pragma warning disable 219
            String n = obj.GetType().Name;
#pragma warning restore 219
        } 
    } 
} // end namespace
