/*
 * Writes log entries to one file through a lazily created single instance, and only while
 * AppSettings.EnableLogJALTETOR is set. Each public call builds a whole entry in an
 * InternalOfflineFileWriter: WriteEntryStart writes an opening tag with the time, the thread and
 * an optional category, then the text or the exception follows, and WriteEntryEnd closes the tag.
 * WriteInternal then copies the finished buffer to the file under the _syncroot lock, opening the
 * file before each entry and closing it after.
 */
using System;
using System.IO;
using System.Threading;
using System.Text;
using VelmeTro.Embedded;

namespace VelmeTro.WinCE.HelperClasses
{
	public class LogFile
	{
		private string _fileName = @"\FFSDISK\leicatpc\JALTETOR.log";

		private readonly object _syncroot = new object();
		private Stream _file;

		public static LogFile Instance
		{
			get
			{
				// The constructor is private, so this getter is the only way to get an instance;
				// it is created on first access.
				if(_instance == null)
				{
					_instance = new LogFile();
				}
				return _instance;
			}
		}
		private static LogFile _instance;


		public Encoding Encoding
		{
			get
			{
				return Encoding.UTF8;
			}
		}


		public object SyncRoot
		{
			get{return _syncroot;}
		}


	  private LogFile() { }


		public void WriteLine(object o)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;

			// The flag is checked first, so with logging off even a null object returns at once.
			if (o == null)
				return;
			WriteLineInternal(o, null);

		}

		public void WriteLine(object o, string category)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;

			if (o == null)
				return;
			WriteLineInternal(o, category);
		}


		public void Information(string message)
		{
			WriteLineInternal(message, "Information");

		}

		public void WriteException(Exception ex)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;
			
		  StreamWriter w = new InternalOfflineFileWriter(Encoding);

			WriteEntryStart(w, null);
			w.WriteLine("<exception type=\"{0}\">", ex.GetType().Name);
			// Line breaks at either end of the exception text are removed so the closing tag
			// follows directly on the next line.
			w.WriteLine(ex.ToString().Trim('\r', '\n'));
			w.WriteLine("</exception>");
			WriteEntryEnd(w);

			WriteInternal(w);
		}


		private void WriteLineInternal(object o, string category)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;
			
			StreamWriter w = new InternalOfflineFileWriter(Encoding);

			WriteEntryStart(w, category);
			w.WriteLine(o.ToString().Trim('\r', '\n'));
			WriteEntryEnd(w);

			WriteInternal(w);
		}

		/// <summary>
		/// Flush moves the buffered text into w's stream before it is copied. The stream must be a
		/// MemoryStream, or the cast fails and the entry is dropped.
		/// </summary>
		internal void WriteInternal(StreamWriter w)
		{
			try
			{
				w.Flush();
				// The lock keeps whole entries from different threads from interleaving. Opening
				// and closing the file per entry releases it between writes.
				lock (_syncroot)
				{
					Open();
					try
					{
						((MemoryStream) w.BaseStream).WriteTo(_file);
					}
					finally
					{
						Close();
					}
				}
			}
			catch
			{
				// Ignore
			}
		}

		private static void WriteEntryStart(TextWriter w, string category)
		{
			string categoryAttribute = "";
			if (category != null && category.Length > 0) 
			{
				categoryAttribute = " category=\"" + EscapeAttributeValue(category) + "\"";
			}

			// Thread id 26 is written as 0x0000001A.
			w.WriteLine("<entry time=\"{0}\" thread=\"{1}\"{2}>",
				DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,ffff"),
				"0x" + Thread.CurrentThread.ManagedThreadId.ToString("X8"),
				categoryAttribute);
		}

		private static string EscapeAttributeValue(string s)
		{
			// For example, 50% "x" becomes 50%25 %22x%22.
			return s.Replace("%", "%25").Replace("\"", "%22");
		}

		private static void WriteEntryEnd(TextWriter w)
		{
			w.WriteLine("</entry>");
		}


		private void Open()
		{
			if (_file == null)
			{
				// Append mode adds each entry at the end of the file, and FileShare.ReadWrite lets
				// other handles open the file while this one writes.
				_file = new FileStream(_fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
			}
		}

		private void Close()
		{
			// Avoid double close
			if (_file == null)
				return;

			try
			{
				_file.Flush();
			}
			catch
			{
				// ignore
			}
			
			try
			{
				_file.Close();
			}
			catch
			{
				// ignore
			}

			// This is cleared even when Flush or Close threw, so the next Open always creates a
			// new stream.
			_file = null;
		}
	}
}
