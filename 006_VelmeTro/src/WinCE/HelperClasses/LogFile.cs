using System;
using System.Text;
using System.IO;
using System.Threading;

namespace VelmeTro.WinCE.HelperClasses
{
	/// <summary>
	/// implements singleton pattern
	/// </summary>
	public class LogFile
	{
		// Singleton pattern
		private static LogFile _instance;
		
		// statndard file name
		private string _fileName = @"\FFSDISK\leicatpc\JALTETOR.log";
		
		//lock for file and variables
		private readonly object _syncroot = new object();
		
		// file handle
		private Stream _file;
		
		/// <summary>
		/// Created on first access and never replaced.
		/// </summary>
		public static LogFile Instance
		{
			get
			{
				if (_instance == null) {
					_instance = new LogFile();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Helper to retrieve the log encoding.
		/// </summary>
		public System.Text.Encoding Encoding
		{
			get
			{
				return System.Text.Encoding.UTF8;
			}
		}

		/// <summary>
		/// Helper to obtain the sync root for the log.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _syncroot;
			}
		}
		
		/// <summary>
		/// contructor is private for singleton pattern
		/// </summary>
		private LogFile()
		{
		}

		/// <summary>
		/// Write one line
		/// </summary>
		public void WriteLine(object o)
		{
			// Nothing is written while EnableLogJALTETOR is off, and a null object is dropped.
			if (!AppSettings.EnableLogJALTETOR)
				return;
			
			if (o == null)
				return;
			
			WriteLineInternal(o, null);
		}

		/// <summary>
		/// Write one linewith category
		/// </summary>
		public void WriteLine(object o, string category)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;
			
			if (o == null)
				return;
			
			WriteLineInternal(o, category);
		}
		
		/// <summary>
		/// Write an information to the logfile
		/// </summary>
		/// <param name="message"></param>
		public void Information(string message)
		{
			// Still depends on EnableLogJALTETOR, which WriteLineInternal checks.
			WriteLineInternal(message, "Information");
		}
		
		/// <summary>
		/// Write an exception to the file.
		/// </summary>
		/// <param name="ex">The exception to log.</param>
		public void WriteException(Exception ex)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;
			
			// save existing 
			StreamWriter w = new InternalOfflineFileWriter(Encoding);
			
			WriteEntryStart(w, null);
			w.WriteLine("<exception type=\"{0}\">", ex.GetType().Name);
			// Leading and trailing CR/LF are trimmed, so the body ends with exactly the one line
			// break that WriteLine adds.
			w.WriteLine(ex.ToString().Trim(new char[] {'\r', '\n'} ));
			w.WriteLine("</exception>");
			WriteEntryEnd(w);

			WriteInternal(w);
		}

		/// <summary>
		/// internal function for writing one line
		/// </summary>
		private void WriteLineInternal(object o, string category)
		{
			if (!AppSettings.EnableLogJALTETOR)
				return;
			// save existing 
			StreamWriter w = new InternalOfflineFileWriter(Encoding);
			
			WriteEntryStart(w, category);
			w.WriteLine(o.ToString().Trim(new char[] {'\r', '\n'} ));
			WriteEntryEnd(w);
			
			WriteInternal(w);
		}
		
		/// <summary>
		/// try to flush aOfflineFileWriter content and append it to the file.
		/// </summary>
		internal void WriteInternal(StreamWriter w)
		{
			// All IO errors are swallowed. A failing log never throws into the caller, and that
			// entry is lost.
			try
			{
				// need to flush to get all data on the stream
				w.Flush();
				// DO NOT Close the StreamReader
				// if we close it the underlying stream is also closed
				// and the following IO calls will throw an exception
				
				MemoryStream bs = (MemoryStream)(w.BaseStream);
				
				lock(_syncroot)
				{
					// The file is opened and closed for every entry, so no handle is held between
					// writes.
					Open();
				
					try {
						// append data to the log
						bs.WriteTo(_file);
					}
					finally {
						Close();
					}
				}
			}
			// mute all errors !
			catch {
			}
		}

		/// <summary>
		/// The header carries the time as yyyy-MM-dd HH:mm:ss,ffff and the thread id as eight hex
		/// digits, e.g. thread 26 gives "0x0000001A". The category attribute is added only when
		/// non-empty.
		/// </summary>
		private static void WriteEntryStart(TextWriter w, string category)
		{
			// make sure that there are no " or % inside
			string sCategory = "";
			if(category != null && category.Length > 0)
				sCategory = " category=\""+EscapeAttributeValue(category)+"\"";
			
			w.WriteLine("<entry time=\"{0}\" thread=\"{1}\"{2}>",
				           DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,ffff"),
				           "0x" + Thread.CurrentThread.ManagedThreadId.ToString("X8"),
				           sCategory
				          );
		}

		/// <summary>
		/// Helper to escape attribute values in log entries.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private static string EscapeAttributeValue(string s)
		{
			// '%' is escaped first so the '%' introduced by "%22" is not escaped again. For
			// example, a"b becomes a%22b and 5% becomes 5%25.
			return s.Replace("%", "%25").Replace("\"", "%22");
		}

		private static void WriteEntryEnd(TextWriter w)
		{
			w.WriteLine("</entry>");
		}

		#region file handling

		// always called from within lock(_syncroot)
		private void Open()
		{
			// Opens only when no handle is held. FileMode.Append creates the file when it is
			// missing, and FileShare.ReadWrite lets others read the log meanwhile.
			if (_file == null) {
				_file = 
					new FileStream(
					               _fileName,
					               FileMode.Append,
					               FileAccess.Write,
					               FileShare.ReadWrite
				              );
			}
		}

		/// <summary>
		/// Flush and close errors are ignored separately, and _file is reset either way, so the
		/// next Open starts fresh.
		/// </summary>
		private void Close()
		{
			if (_file == null)
				return;
			
			try {
				_file.Flush();
			} catch {
			}
			try {
				_file.Close();
			} catch {
			}
			_file = null;
		}
		#endregion //file handling
	}

	/// <summary>
	/// don't create a file on destruction
	/// </summary>
	internal class InternalOfflineFileWriter : StreamWriter
	{		
		/// <summary>
		/// Initializes the InternalOfflineFileWriter on a memory stream with the given encoding.
		/// </summary>
		/// <param name="encoding">The encoding to use when writing the text.</param>
		internal InternalOfflineFileWriter(Encoding encoding) : base(new MemoryStream(), encoding)
		{
		}
	}
}
