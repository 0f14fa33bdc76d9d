/*
 * Builds and reads XML lists of function-key entries, one fkey element per row with one attribute
 * per Cols value. Add and Export fill an in-memory document and write it out. The static Load
 * reads a file, keeps the entries whose filter fits the current hardware model, and returns them
 * as string arrays indexed by Cols, sorted by shortcut. Attribute names come from column names
 * lowercased with '_' turned into '-', so MIC_COMMAND_DOWN becomes "mic-command-down".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace VelmeTro.WinCE.HelperClasses
{
	public class FKeysLight
	{
		/// <summary>
		/// Member order fixes the array positions. MAX equals 9, the column count, and is not a
		/// column itself.
		/// </summary>
		public enum Cols {
			ID = 0,
			SHORTCUT,
			TITLE,
			LONG_DESCRIPTION,
			INTERNAL_DESCRIPTION,
			MIC_COMMAND_DOWN,
			MIC_COMMAND_UP,
			MIC_COMMAND_REPEAT,
			FILTER,
			MAX
		}
		
		private XmlDocument doc;
		
		public FKeysLight()
		{
			doc = new XmlDocument();
		
			XmlElement root = doc.CreateElement("fkeys");
			doc.AppendChild(root);
		}
		
		private static string ToString(Cols col)
		{
			return col.ToString().ToLower().Replace('_', '-');
		}
		
		/// <summary>
		/// The row needs at least 9 entries, all non-null, because each one's ToString is called.
		/// </summary>
		public void Add(object[] row)
		{
			XmlElement n = doc.CreateElement("fkey");
			
			for (Cols c = Cols.ID; c < Cols.MAX; c++) {
				XmlAttribute a;
				a = doc.CreateAttribute(ToString(c));
				a.Value = row[(int) c].ToString();
				n.Attributes.Append(a);
			}

			doc.FirstChild.AppendChild(n);
		}
		
		public void Export(string filename)
		{
			// Written as ASCII.
			XmlTextWriter w = new XmlTextWriter(filename, Encoding.ASCII);
			doc.WriteContentTo(w);
			w.Close();
		}
		
		public static string[][] Load(string filename)
		{
			FileStream f = new FileStream(filename, FileMode.Open);
			XmlDocument doc = new XmlDocument();
			doc.Load(f);
			f.Close();
			
			// Any other root element name makes Load return null.
			if (doc.DocumentElement.Name == "fkeys") {
				List<string[]> rows = new List<string[]>();
				
				VelmeTro.Embedded.RootUnit root = VelmeTro.Embedded.HardwareModel.Instance.RootUnit;
				foreach (XmlNode n in doc.DocumentElement.ChildNodes) {
					if (n.Name == "fkey") {
						string[] r = new string[(int) Cols.MAX];
						
						// A missing filter attribute leaves filter null, so reading filter.Value
						// throws; the catch logs it and treats the entry as not matching.
						XmlAttribute filter = n.Attributes[ToString(Cols.FILTER)];
						bool matchFilter;
						try {
							matchFilter = FKeyTest.FKeyFilterParser.ParseAndMatch(filter.Value, root);
						}
						catch (Exception e) {
							Global.Log.WriteLine(e, "catch Exception");
							matchFilter = false;
						}

						// On FSC stands, entries whose down command starts with "7" are dropped.
						// This line and the next read mic-command-down unconditionally.
						if (Helper.IsFSCStative() && n.Attributes[ToString(Cols.MIC_COMMAND_DOWN)].Value.StartsWith("7")) {
							matchFilter = false;
						}
						
						if (n.Attributes[ToString(Cols.MIC_COMMAND_DOWN)].Value.StartsWith("key_")) {
							matchFilter = false;
						}
						
						// An empty filter attribute keeps the entry even after the two exclusions
						// above, for example one whose down command starts with "key_".
						if (matchFilter || (filter != null && "" == filter.Value)) {
							for (Cols c = Cols.ID; c < Cols.MAX; c++) {
								XmlAttribute a = n.Attributes[ToString(c)];
								if (a != null) {
									// Attributes that are absent leave null in their slot.
									r[(int) c] = a.Value;
								}
							} // for (Cols c = Cols.ID; c < Cols.MAX; c++)
							
							rows.Add(r);
						}
					} // if (n.Name == "fkey")
				} // foreach (XmlNode n in doc.DocumentElement.ChildNodes)
				
				// sort
				rows.Sort(delegate(string[] x, string[] y) {
					// string.CompareTo compares by the current culture.
					return x[(int) Cols.SHORTCUT].CompareTo(y[(int) Cols.SHORTCUT]);
				});
				
				return rows.ToArray();
			}
			
			return null;
		}
	}
}
