using System.IO;
using System.Text;

namespace VelmeTro.Embedded
{
	//--------------------------------------------------------------------------
	/// <summary>
	/// Zur generierung aber nicht fuer den realen Zugriff auf die Festplatte gedacht.
	/// </summary>
	internal class InternalOfflineFileWriter: StreamWriter
	{
		internal InternalOfflineFileWriter( System.Text.Encoding encoding) 
			: base ( new MemoryStream(), encoding )
		{
		}
	}
}
