/*
 * Holds the function-key table. LoadFKeyDatabase reads Global.sPath_Root plus sFile_FKeyDB through
 * FKeysLight.Load into ArrayFKeys; when that file is absent the previous value stays, which is
 * null before the first load.
 */
using System.IO;
using System.Data;

namespace VelmeTro.WinCE.HelperClasses
{
	public class DBManager
	{
		private DataSet _dsFKeys;
		private string[][] _saFKeys;
		
		public string[][] ArrayFKeys
		{
			get
			{
				return _saFKeys;
			}
		}

		public DataSet DatasetFKeys
		{
			get
			{
				return _dsFKeys;
			}
		}

		public DBManager()
		{
		}
		
		public void LoadFKeyDatabase()
		{
			
			string filename = Global.sPath_Root + Global.sFile_FKeyDB;
			FileInfo fi = new FileInfo(filename);
			if (fi.Exists)
			{
				_saFKeys = FKeysLight.Load(filename);
			}
		}
		
		public void LoadAllDatabases()
		{
		}
	}
}
