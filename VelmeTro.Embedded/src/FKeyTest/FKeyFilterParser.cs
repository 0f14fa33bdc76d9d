/*
 * Decides whether a microscope unit tree satisfies an F-KEY filter string such as
 * "u:nosepiece,>=5; m:FWHM; n:TURRET". ParseAndMatch splits the string at ';', and the singleton
 * parser turns each part into a filter object. It splits the part at ':' into key and value, wraps
 * any leading '!' as NotFilterExpr objects, and hands the value to the first registered factory
 * whose IsMatching(string) accepts the key. Every part must then match the given unit, so the
 * parts are combined with AND. Unit filters search the whole tree for one unit that has all listed
 * TIDs and passes an optional MaxPosFilterExpr test; method and name filters look only at the unit
 * passed in. The TID enum and Convert bridge filter names to the embedded TypeId values used by
 * IsA.
 */
using System;
using System.Collections;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;
using System.Text.RegularExpressions;

namespace FKeyTest
{
  /// <summary>
  /// parses F-KEY-filter-expressions
  /// and matches objects against that criteria
  /// </summary>
  public class FKeyFilterParser
  {
		/// <summary>
		/// Entries starting with __ are range markers that share a value with a real entry, e.g.
		/// __MICROSCOPE_START equals MICROSCOPE. UnitFilterExpr builds its name table from the
		/// values from MICROSCOPE_UNIT up to __MICROSCOPE_MAX, so a new unit type is reachable by
		/// name only if it lies below that marker.
		/// </summary>
		public enum TID 
		{
			FOLDER = 0x10,
			__BASIC_START = 0x100,
			CALIBRATABLE = 0x100,
			CONFIGURABLE = 0x101,
			EMULATED = 0x102,
			__BASIC_MAX = 0x103,
			MICROSCOPE = 0x1000,
			__MICROSCOPE_START = 0x1000,
			MICROSCOPE_UNIT = 0x1001,
			MICROSCOPE_MOTORIZED_UNIT = 0x1002,
			MICROSCOPE_CODED_UNIT = 0x1003,
			MICROSCOPE_NOSEPIECE = 0x1004,
			MICROSCOPE_ZDRIVE = 0x1005,
			MICROSCOPE_TL_AXIS = 0x1006,
			MICROSCOPE_IL_AXIS = 0x1007,
			MICROSCOPE_IL_TURRET = 0x1008,
			MICROSCOPE_APERTURE_DIAPHRAGM = 0x1009,
			MICROSCOPE_FIELD_DIAPHRAGM = 0x100A,
			MICROSCOPE_CONDENSER = 0x100B,
			MICROSCOPE_CONDENSER_TURRET = 0x100C,
			MICROSCOPE_SWITCHABLE_CONDENSER_TOP = 0x100D,
			MICROSCOPE_FUNCTION_KEYS = 0x100E,
			MICROSCOPE_POLARIZER = 0x100F,
			MICROSCOPE_STAGE = 0x1010,
			MICROSCOPE_LENS = 0x1011,
			MICROSCOPE_TL_ADAPTING_LENS = 0x1012,
			MICROSCOPE_SHUTTER = 0x1013,
			MICROSCOPE_DIC_TURRET = 0x1014,
			MICROSCOPE_SCREEN = 0x1015,
			MICROSCOPE_TOUCHSCREEN = 0x1016,
			MICROSCOPE_LAMP = 0x1017,
			MICROSCOPE_TL_IL_LAMP_SWITCH = 0x1018,
			MICROSCOPE_MAGNIFICATION_CHANGER = 0x1019,
			MICROSCOPE_X_UNIT = 0x101A,
			MICROSCOPE_Y_UNIT = 0x101B,
			MICROSCOPE_Z_UNIT = 0x101C,
			MICROSCOPE_COMPARISON_BRIDGE = 0x101D,
			MICROSCOPE_LEFT_STAND = 0x101E,
			MICROSCOPE_RIGHT_STAND = 0x101F,
			MICROSCOPE_OBSERVATION_DIAPHRAGM = 0x1020,
			MICROSCOPE_COLOUR_COMPENSATION = 0x1021,
			MICROSCOPE_TURRET = 0x1022,
			MICROSCOPE_INCIDENT_LIGHT_UNIT = 0x1023,
			MICROSCOPE_TRANSMITTED_LIGHT_UNIT = 0x1024,
			MICROSCOPE_TL_SHUTTER = 0x1025,
			MICROSCOPE_IL_SHUTTER = 0x1026,
			STEREO_MICROSCOPE = 0x1027,
			MICROSCOPE_DIAPHRAGM = 0x1028,
			MICROSCOPE_IRIS_DIAPHRAGM = 0x1029,
			MICROSCOPE_MOTORZOOM = 0x102A,
			MICROSCOPE_FLUORESCENCE_UNIT = 0x102B,
			MICROSCOPE_TL_APERTURE_DIAPHRAGM = 0x102C,
			MICROSCOPE_TL_FIELD_DIAPHRAGM = 0x102D,
			MICROSCOPE_IL_APERTURE_DIAPHRAGM = 0x102E,
			MICROSCOPE_IL_FIELD_DIAPHRAGM = 0x102F,
			MICROSCOPE_IL_ATTENUATOR = 0x1030,
			MICROSCOPE_PORTS = 0x1031,
			MICROSCOPE_TL_POLARIZER = 0x1032,
			MICROSCOPE_MANUAL_UNIT = 0x1033,
			MICROSCOPE_MANUAL_DIC_SLIDER = 0x1034,
			MICROSCOPE_SLIDER = 0x1035,
			MICROSCOPE_EXTERNAL_UNIT = 0x1036,
			MICROSCOPE_CONTROLLER_BOARD = 0x1037,
			MICROSCOPE_STAGE_LR_SYNC = 0x1038,
			MICROSCOPE_ZDRIVE_LR_SYNC = 0x1039,
			MICROSCOPE_COAXIAL_LIGHT_UNIT = 0x103A,
			MICROSCOPE_OBLIQUE_LIGHT_UNIT = 0x103B,
			MICROSCOPE_MEMORY_FUNCTION_UNIT = 0x103C,
			MICROSCOPE_VIRTUAL_UNIT = 0x103D,
			MICROSCOPE_ZDRIVE_FINE = 0x103E,
			MACROSCOPE = 0x103F,
			MICROSCOPE_SIDEPORTS = 0x1040,
			MICROSCOPE_BOTTOMPORT = 0x1041,
			MICROSCOPE_SCREEN_CONTRAST = 0x1042,
			MICROSCOPE_SCREEN_ILLUMINATION = 0x1043,
			MICROSCOPE_IL_EXCITATION_MANAGER = 0x1044,
			MICROSCOPE_IL_FAST_FILTERS = 0x1045,
			MICROSCOPE_TL_FILTER = 0x1046,
			MICROSCOPE_TL_FILTER1 = 0x1047,
			MICROSCOPE_TL_FILTER2 = 0x1048,
			MICROSCOPE_TL_MIRROR = 0x1049,
			MICROSCOPE_IL_MIRROR = 0x104A,
			MICROSCOPE_MIRROR = 0x104B,
			MICROSCOPE_TIRF_UNIT = 0x104C,
			MICROSCOPE_TIRF_POSITIONER = 0x104D,
			MICROSCOPE_TIRF_COLLIMATOR = 0x104E,
			MICROSCOPE_TIRF_LASER = 0x104F,
			MICROSCOPE_LASER = 0x1050,
			MICROSCOPE_TIRF_SAFETY_ATTENUATOR = 0x1051,
			MICROSCOPE_TIRF_SHUTTER = 0x1052,
			MICROSCOPE_TL_ATTENUATOR = 0x1053,
			MICROSCOPE_TL_ISOCOL = 0x1054,
			MICROSCOPE_LIGHT_UNIT = 0x1055,
			MICROSCOPE_FUNCTION_WHEELS = 0x1056,
			MICROSCOPE_HAND_CONTROL = 0x1057,
			MICROSCOPE_STAGE_WELL_HANDLING = 0x1058,
			MICROSCOPE_DUOPORT = 0x1059,
			MICROSCOPE_VISUAL_ZOOM = 0x105A,
			MICROSCOPE_VIDEO_ZOOM = 0x105B,
			MICROSCOPE_IL_FAST_FILTER_WHEELS = 0x105C,
			MICROSCOPE_IL_FAST_FILTER_WHEEL = 0x105D,
			MICROSCOPE_IL_FAST_FILTER_WHEEL_ATTENUATOR = 0x105E,
			MICROSCOPE_IL_FAST_FILTER_WHEEL_EXCITER = 0x105F,
			MICROSCOPE_IL_FAST_FILTER_WHEEL_EMITTER = 0x1060,
			MICROSCOPE_FOOT_CONTROL = 0x1061,
			MICROSCOPE_CLS_SHUTTER = 0x1062,
			MICROSCOPE_CONOSCOPY_UNIT = 0x1063,
			MICROSCOPE_PORT_MAGNIFICATION_CHANGER = 0x1064,
			MICROSCOPE_TL_CCIC_FILTER = 0x1065,
			MICROSCOPE_UNIVERSAL_MANUAL_CONTROL = 0x1066,
			MICROSCOPE_JOYSTICK = 0x1067,
			MICROSCOPE_SMARTMOVE = 0x1068,
			MICROSCOPE_SEQUENCER = 0x1069,
			MICROSCOPE_SEQUENCING = 0x106A,
			MICROSCOPE_SDCONFOCAL_UNIT = 0x106B,
			MICROSCOPE_SDCONFOCAL_EXCITATION_WHEEL = 0x106C,
			MICROSCOPE_SDCONFOCAL_EMISSION_WHEEL = 0x106D,
			MICROSCOPE_SDCONFOCAL_DICHROIC_WHEEL = 0x106E,
			MICROSCOPE_SDCONFOCAL_DISK_SLIDER = 0x106F,
			MICROSCOPE_SDCONFOCAL_SHUTTER = 0x1070,
			MICROSCOPE_SDCONFOCAL_PRISM_SLIDER = 0x1071,
			MICROSCOPE_SDCONFOCAL_FRAP_IRIS = 0x1072,
			MICROSCOPE_SDCONFOCAL_VAR_INTENSITY_IRIS = 0x1073,
			MICROSCOPE_SDCONFOCAL_ILTURRET = 0x1074,
			MICROSCOPE_COLD_LIGHT_SOURCE = 0x1075,
			MICROSCOPE_CLS_LAMP = 0x1076,
			MICROSCOPE_IL_LAMP = 0x1077,
			MICROSCOPE_TL_LAMP = 0x1078,
			MICROSCOPE_OL_LAMP = 0x1079,
			MICROSCOPE_CL_LAMP = 0x107A,
			MICROSCOPE_CL_SHUTTER = 0x107B,
			MICROSCOPE_OL_SHUTTER = 0x107C,
			MICROSCOPE_ARCLIGHT_UNIT = 0x107D,
			MICROSCOPE_ARCLIGHT_INTENSITY = 0x107E,
			MICROSCOPE_ARCLIGHT_SHUTTER = 0x107F,
			MICROSCOPE_ARCLIGHT_SCENE = 0x1080,
			MICROSCOPE_RINGLIGHT_UNIT = 0x1081,
			MICROSCOPE_RINGLIGHT_INTENSITY = 0x1082,
			MICROSCOPE_RINGLIGHT_SHUTTER = 0x1083,
			MICROSCOPE_RINGLIGHT_SCENE = 0x1084,
			MICROSCOPE_SDCONFOCAL_SPINNING_DISK = 0x1085,
			MICROSCOPE_SEQUENCER_TIMESTAMPS = 0x1086,
			MICROSCOPE_CAMERA_INTERFACE = 0x1087,
			MICROSCOPE_EXACT_ZFOCUS = 0x1088,
			__MICROSCOPE_MAX = 0x1089,
			AUTOFOCUS = 0x3100,
			__AUTOFOCUS_START = 0x3100,
			__AUTOFOCUS_MAX = 0x3101,
		}

		/// converts the private TID to an embedded DLL TypeId
		static TypeId Convert (TID tid) 
		{
			// Only the listed TIDs have an embedded counterpart; every other value, including
			// FOLDER and the basic and autofocus entries, falls to UNDEF.
			switch (tid) {
				case TID.MICROSCOPE:                     return TypeId.MICROSCOPE;
				case TID.MICROSCOPE_NOSEPIECE:           return TypeId.NOSEPIECE;
				case TID.MICROSCOPE_IL_TURRET:           return TypeId.IdILTurret;
				case TID.MICROSCOPE_DIC_TURRET:          return TypeId.DIC_TURRET;
				case TID.MICROSCOPE_ZDRIVE:              return TypeId.IdZDrive;
				case TID.MICROSCOPE_IL_ATTENUATOR:       return TypeId.IL_ATTENUATOR;
				case TID.MICROSCOPE_IL_FAST_FILTERS:     return TypeId.IdIFW;
				case TID.MICROSCOPE_STAGE:               return TypeId.STAGE;
				case TID.MICROSCOPE_TL_APERTURE_DIAPHRAGM: return TypeId.IdTLApertureDiaphragm;
				case TID.MICROSCOPE_TL_SHUTTER:          return TypeId.IdTLShutter;
				case TID.MICROSCOPE_IL_SHUTTER:          return TypeId.IdILShutter;
				case TID.MICROSCOPE_IL_FIELD_DIAPHRAGM:  return TypeId.IdILFieldDiaphragm;
				case TID.MICROSCOPE_TL_FIELD_DIAPHRAGM:  return TypeId.IdTLFieldDiaphragm;
				case TID.MICROSCOPE_LAMP:                return TypeId.LAMP;
				case TID.MICROSCOPE_IL_APERTURE_DIAPHRAGM: return TypeId.IdILApertureDiaphragm;
				case TID.MICROSCOPE_PORTS:               return TypeId.MicroscopePorts;
				case TID.MICROSCOPE_BOTTOMPORT:          return TypeId.MICROSCOPE_BOTTOMPORT;
				case TID. MICROSCOPE_IL_EXCITATION_MANAGER: return TypeId. MICROSCOPE_IL_EXCITATION_MANAGER;
				case TID.MICROSCOPE_TL_FILTER: return TypeId. MICROSCOPE_TL_FILTER;
				case TID.MICROSCOPE_MEMORY_FUNCTION_UNIT: return TypeId. IdMemoryFunction;
				case TID.MICROSCOPE_IL_MIRROR: return TypeId.MICROSCOPE_IL_MIRROR;
				case TID.MICROSCOPE_TL_IL_LAMP_SWITCH: return TypeId.TL_IL_LAMP_SWITCH;
				case TID.MICROSCOPE_EXACT_ZFOCUS: return TypeId.EXACT_ZFOCUS;
				default:                                 return TypeId.UNDEF;
			}
		}
		
		/// tests if a unit is of a special TID
		private static bool IsA (Unit u, TID tid) 
		{
			// The three motorization TIDs are answered from the unit's Motorization property
			// instead of its type, so "u:coded-unit" matches any unit reporting Encoded, whatever
			// kind of unit it is.
			switch (tid) {
				case TID.MICROSCOPE_CODED_UNIT:  return u.Motorization == MotorizationType.Encoded;
				case TID.MICROSCOPE_MOTORIZED_UNIT:  return u.Motorization == MotorizationType.Motorized;
				case TID.MICROSCOPE_MANUAL_UNIT: return u.Motorization == MotorizationType.Manual;
				// TIDs without a case in Convert map to TypeId.UNDEF, so filtering on an
				// unmapped unit name such as "u:lens" only matches what IsA accepts for UNKNOWN.
				default:                         return u.Type.IsA(Convert(tid));
			}
		}

		/// find the first unit of a certain type. 
		public static Unit FindUnitOfType (Unit u, TID type) 
		{
			// Depth-first with the parent before its children and children in list order, so the
			// root wins if it qualifies, otherwise the first match in the leftmost branch; null
			// when nothing matches.
			if (u == null) return null;
			if (IsA(u, type))  return u;
			if (u.ChildUnits != null) {
				for (int i=0; i < u.ChildUnits.Count; i++) {
					Unit res = FindUnitOfType(u.ChildUnits[i], type);
					if (res != null)  return res;
				}
			}
			return null;
		}

		/// tests if an u is of the type a, and ... and of the type z
		public static bool IsA (Unit unit, int[] tids) 
		{
			// A null or empty list matches nothing; a unit filter that holds only a position
			// condition (e.g. "u:>3") is handled by UnitFilterExpr without this test.
			if (unit != null && tids != null && tids.Length > 0) {
				// Stops at the first TID the unit lacks, so the list is combined with AND.
				foreach (int tid in tids) {
					if (! IsA(unit, (TID) tid)) return false;
				}
				return true; // all matched
			}
			return false;
		}
		
		/// find the first unit of all given TIDs given
		public static Unit FindUnitOfType (Unit u, int[] types) 
		{
			// Same search order as the single-TID overload, but a unit qualifies only if it has
			// every TID in types; a null or empty list never qualifies, so the result is then
			// null.
			if (u == null) return null;
			if (IsA(u, types))  return u;
			if (u.ChildUnits != null) {
				for (int i=0; i < u.ChildUnits.Count; i++) {
					Unit res = FindUnitOfType(u.ChildUnits[i], types);
					if (res != null)  return res;
				}
			}
			return null;
		}

		
		/// <summary>
		/// Created during type initialisation, so the three factories are registered before the
		/// first ParseAndMatch call.
		/// </summary>
		static FKeyFilterParser instance = new FKeyFilterParser();

		string testval = "";

		ArrayList exprs; // list of all possible FilterExprs a F-KEY may have

		/// ctor, hidden for singleton pattern
		private FKeyFilterParser() 
		{
			// Order matters: ParseExpression tries these in sequence and takes the first whose key
			// test passes. Creating UnitFilterExpr.Factory and MethodFilterExpr.Factory here also
			// fills their static lookup tables, which later parsing relies on.
			exprs = new ArrayList();
			exprs.Add(UnitFilterExpr.Factory);
			exprs.Add(MethodFilterExpr.Factory);
			exprs.Add(NameFilterExpr.Factory);
		}
		/// parses an F-KEY string. 
		/// The outer list is an AND combined list of unit filters
		/// separated by ';'
		/// example: "nosepiece > 2; u=nosepiece; m!=zfocus"
		public static bool ParseAndMatch(string s, Unit u) 
		{
			// Parts are trimmed and empty ones skipped, so "u:stage;;" is a single filter and a
			// string with no non-empty part returns true. Parts are parsed afresh on every call,
			// the first failing part ends evaluation, and an unknown key or TID throws
			// FormatException out of this method.
			string[] unions = Trim(s.Split(";".ToCharArray()));
			foreach (string s2 in unions) {
				if (s2 != null && s2.Length > 0) {
					FKeyFilterExpr expr = instance.ParseExpression(s2);
					if (! expr.IsMatching(u)) 
						return false;
				}
			}
			return true;
		}

		
		public string Test {
			get { return testval; }
		}

		/// takes an string[] and trims all strings using string.Trim() of this array
		public static string[] Trim (string[] arr) 
		{
			// Builds a new array of the same length; the input array is left as it was.
			ArrayList list = new ArrayList(arr.Length);
			foreach (string s in arr) {
				list.Add(s.Trim());
			}
			return (string[]) list.ToArray(typeof(string));
		}

		/// parses an simple expression like foo:bar
		/// chooses the right expr from the list of possible exprs
		private FKeyFilterExpr ParseExpression (string s) 
		{
			// Splitting at every ':' means a value cannot itself contain a colon; with no colon or
			// more than one, the part falls back to a default unit filter. Example: "u:il-turret"
			// gives key "u" and value "il-turret".
			string[] kv = Trim(s.Split(":".ToCharArray()));
			if (kv.Length != 2) {
				// default handling: the whole expr is treated as as units filter
				return UnitFilterExpr.Factory;
			}
			NotFilterExpr first = null, notExpr = null;
			// Each leading '!' adds one NotFilterExpr. first stays the outermost, and each new one
			// hangs under the previous one, so "!!m:FWHM" becomes Not(Not(method FWHM)). The
			// parsed filter is attached to the innermost Not at the end.
			while (kv[0].StartsWith("!")) {
				NotFilterExpr n = new NotFilterExpr(null);
				if (first == null)  first = n;
				if (notExpr != null) notExpr.Other = n;
				notExpr = n;
				kv[0] = kv[0].Substring(1);
			}
			// All three key tests ignore case: "u..." selects units, "m" or "meth..." methods, and
			// "n..." names. A key that is empty once the '!' are removed matches none of them and
			// reaches the throw.
			foreach (FKeyFilterExpr expr in exprs) {
				if (expr.IsMatching(kv[0])) {
					FKeyFilterExpr other = expr.Parse(kv[1]);
					if (notExpr != null) notExpr.Other = other;
					return first != null ? first : other;
				}
			}
			throw new FormatException("invalid expression type: " + kv[0]);
		}
	}


  /// <summary>
  /// Holds one "u:" filter: the TIDs a unit must all have, plus an optional position condition. It
  /// searches the unit tree for a single unit meeting both.
  /// </summary>
  internal class UnitFilterExpr : FKeyFilterExpr 
	{
		public static FKeyFilterExpr Factory {
			get { return new UnitFilterExpr(); }
		}

		int[] tids = null;  // a TID value, or null if no unit filter is given
		
		FKeyFilterExpr unitFilter = null; // an OPTIONAL filter

		// hash from tid name to value
		static Hashtable htabTids = null;

		/// package protected ctor for Factory 
		private UnitFilterExpr() 
		{
			tids = null;
			// create hash table for fast lookups
			if (htabTids == null) {
				// Filled once, by the first instance, which is the Factory created in the parser
				// constructor. Keys are enum names such as MICROSCOPE_NOSEPIECE plus the bare
				// MICROSCOPE, and values are the TID numbers that ParseTID returns.
				htabTids = new Hashtable();
				htabTids.Add("MICROSCOPE", (int)FKeyFilterParser.TID.MICROSCOPE);
				for (FKeyFilterParser.TID tid = FKeyFilterParser.TID.MICROSCOPE_UNIT; 
					tid < FKeyFilterParser.TID.__MICROSCOPE_MAX; tid ++) 
				{
					htabTids.Add(tid.ToString(), (int)tid);
				}
			}
		}

		/// ext. ctor (package protected)
		private UnitFilterExpr (int tid, FKeyFilterExpr unitFilter) 
		{
			tids = new int[1];
			tids[0] = tid;
			this.unitFilter = unitFilter;
		}

		/// ext. ctor (package protected)
		private UnitFilterExpr (int[] tids, FKeyFilterExpr unitFilter) 
		{
			this.tids = tids;
			this.unitFilter = unitFilter;
		}

		/// bool IsMatching(string)
		public bool IsMatching (string key) 
		{
			// Only the first character is checked, so "u", "unit" and "units" all select this
			// filter.
			return key.Length >= 1 && key.ToLower()[0] == 'u';
		}


		/// creates an unit filter if a unit filter is found in the string
		private bool TryParseUnitFilter (string expr, ref FKeyFilterExpr resultUnitFilter) 
		{
			// A piece containing '>', '=' or '<' is a position condition, and the text before the
			// operator is dropped: "max>=3" yields the filter ">=3". When several pieces hold
			// operators, the last one replaces the earlier ones.
			int pos = expr.IndexOfAny(">=<".ToCharArray());
			if (pos >= 0) {
				resultUnitFilter = MaxPosFilterExpr.Factory.Parse(expr.Substring(pos));
				return true;
			}
			return false;
		}
		/// parses a TID (name) to a int constant, or throws an exception
		private int ParseTID (string expr) 
		{
			// Worked example: "il-turret" becomes "IL-TURRET", then "MICROSCOPE-IL-TURRET", then
			// "MICROSCOPE_IL_TURRET", which the table maps to 0x1008. A name that already starts
			// with MICROSCOPE is looked up without a prefix.
			if (expr.Length > 0) {
				expr = expr.ToUpper();
				if (! expr.StartsWith("MICROSCOPE")) expr = "MICROSCOPE-" + expr;
				expr = expr.Replace('-', '_');
				object res = htabTids[expr];
				if (res != null)
					return (int) res;
				else
					throw new FormatException("TID not found: " + expr);
			} else {
				throw new FormatException("empty TID");
			}
		}

		/// FKeyFilterExpr FKeyFilterDescriptor.Parse(string) 
		public FKeyFilterExpr Parse (string expr) 
		{
			// split TIDs by ,
			string[] exprs = FKeyFilterParser.Trim(expr.Split(",".ToCharArray()));
			// Pieces are separated by ',' and must all hold for the same unit: "nosepiece,
			// coded-unit, >2" gives tids {MICROSCOPE_NOSEPIECE, MICROSCOPE_CODED_UNIT} and a
			// MaxPosFilterExpr ">2".
			if (exprs.Length > 0) {
				int[] tids = new int[exprs.Length];
				int usedTids = 0;
				FKeyFilterExpr unitFilter = null;
				for (int i=0; i < exprs.Length; i++) {
					if (! TryParseUnitFilter(exprs[i], ref unitFilter)) {
						tids[usedTids++] = ParseTID(exprs[i]);
					}
				}
				// Position pieces take a slot without adding a TID, so the array is cut to the
				// filled entries; with only a position piece it ends up empty.
				if (usedTids < exprs.Length) {
					// trim array
					int[] newtids = new int[usedTids];
					Array.Copy(tids, newtids, newtids.Length);
					tids = newtids;
				}
				return new UnitFilterExpr(tids, unitFilter);
			}
			return null;
		}

		/// bool FKeyFilterDescriptor.IsMatching(MicroscopeUnit)
		public bool IsMatching (Unit root) 
		{
			// One unit must satisfy both the TID list and the position filter, if given.
			return MatchesTree(root);
		}

		private bool MatchesTree (Unit u) 
		{
			if (u == null) return false;
			// With no TIDs, the type test passes exactly when a position filter exists, so "u:>=5"
			// matches the first unit whose control reports a Max of 5 or more.
			bool typeOk = (tids == null || tids.Length == 0)
				? unitFilter != null
				: FKeyFilterParser.IsA(u, tids);
			if (typeOk && (unitFilter == null || unitFilter.IsMatching(u))) return true;
			if (u.ChildUnits != null) {
				for (int i=0; i < u.ChildUnits.Count; i++) {
					if (MatchesTree(u.ChildUnits[i])) return true;
				}
			}
			return false;
		}
	}




	/// <summary>
	/// Holds the raw text of one "m:" filter; the Factory instance only serves the key test and
	/// parsing.
	/// </summary>
	internal class MethodFilterExpr : FKeyFilterExpr 
	{
		public static FKeyFilterExpr Factory 
		{
			get { return new MethodFilterExpr("FACTORY"); }
		}

		string method;

		static void AddMethod (Method m) 
		{
			// Keys are the ToString() text of each Method value, so a filter value must spell that
			// text exactly, except that '-' may stand for '_'.
			htabMethods.Add(m.ToString(), m);
		}

		static Hashtable htabMethods = null;

		private MethodFilterExpr(string s) 
		{
			method = s;
			// Built once, by the Factory created in the parser constructor; ParseMethod reads it
			// and yields INVALID for any text not registered here.
			if (htabMethods == null) {
				htabMethods = new Hashtable();
				AddMethod(Method.CLEARVIEW_ON);
				AddMethod(Method.BG_SEARCH);
				AddMethod(Method.FWHM);
				AddMethod(Method.MAX_18);
				AddMethod(Method.MAX_AVERAGE);
				AddMethod(Method.MAX_OVL);
				AddMethod(Method.SHARP);
				AddMethod(Method.MAX_ENERGY_DIFFERENCE);
				AddMethod(Method.TOTAL_CONTRAST);
				AddMethod(Method.SAF);
				AddMethod(Method.DERIVATIVE_DIMENSION_NORM);
				AddMethod(Method.KV_QUOTIENT);
				AddMethod(Method.SAWTOOTH);
				AddMethod(Method.FOUR_RANGE);
				AddMethod(Method.FOUR_GEN);
				AddMethod(Method.FOUR_ENERGY);
			}
		}

		public bool IsMatching (string key) 
		{
			// Case-insensitive: "m", "meth", "method" and "methods" select this filter, while "mt"
			// does not.
			return key.ToLower() == "m" || key.ToLower().StartsWith("meth");
		}

		public FKeyFilterExpr Parse (string expr) 
		{
			if (expr != null && expr.Length > 0) {
				// The value is stored untranslated and only resolved to a Method when
				// IsMatching(Unit) runs.
				return new MethodFilterExpr(expr);
			}
			return null;
		}

		private static Method ParseMethod (string s) 
		{
			Method res = Method.INVALID;
			// Only '-' is rewritten and case is kept, so the lookup succeeds only for text equal
			// to a registered key apart from dashes.
			s = s.Replace('-', '_');
			// using hash: fast and fail-safe
			if (htabMethods != null) {
				object obj = htabMethods[s];
				if (obj != null) return (Method) obj;
			}
			return res;
		}

		// unit->method->supported-methods
		public bool IsMatching(Unit u) 
		{
			// Only a Microscope with a supported-method list can match; the unit passed in is
			// tested and its child units are not searched.
			Microscope micro = u as Microscope;
			if (micro != null && micro.Methods != null 
				&& micro.Methods.Supported != null) {
				// calc with * or without * means
				// if * defined: method is beginning like match
				int star = method.IndexOf('*');
				// Without '*', the name must resolve exactly. With '*', everything after the first
				// '*' is ignored and the part before it is a case-sensitive prefix: "MAX-*"
				// becomes "MAX_" and matches if MAX_18 or MAX_OVL is supported. A lone "*" matches
				// any supported method.
				if (star < 0) {
					Method m = ParseMethod(method);
					return micro.Methods.Supported.Find(m) != null;
				} else {
					string meths = method.Substring(0, star);
					meths = meths.Replace('-', '_');
					// enumerate all methods, if one is matching beginning, then return true
					foreach (EnumValueAsObject<Method> m in micro.Methods.Supported.Enumerable) {
						string name = m.Value.ToString();
						if (name != null && name.StartsWith(meths)) {
							return true;
						}
					}
				}
			}
			return false;
		}
	}



	/// <summary>
	/// Pattern and unit name are both upper-cased, so matching ignores case. The regex is
	/// unanchored, so "n:piece" matches a unit named "Nosepiece". Only the unit passed in is
	/// tested.
	/// </summary>
	internal class NameFilterExpr : FKeyFilterExpr 
	{
		public static FKeyFilterExpr Factory 
		{
			get { return new NameFilterExpr("FACTORY"); }
		}

		private NameFilterExpr(string s) 
		{
			// The pattern is compiled when the filter is parsed, so an invalid regular expression
			// fails at parse time, not at match time.
			name = new Regex(s.ToUpper());
		}

		public bool IsMatching (string key) 
		{
			return key.Length >= 1 && key.ToLower()[0] == 'n';
		}

		public FKeyFilterExpr Parse (string expr) 
		{
			if (expr != null && expr.Length > 0) {
				return new NameFilterExpr(expr);
			}
			return null;
		}

		Regex name;

		public bool IsMatching(Unit u) 
		{
			return u != null && name.IsMatch(u.Name.ToUpper());
		}
	}

	
	/// <summary>
	/// Compares a unit's Control.Max with a number; UnitFilterExpr creates it for position pieces.
	/// </summary>
	internal class MaxPosFilterExpr : FKeyFilterExpr 
	{
		private MaxPosFilterExpr (string expr) 
		{
			expr = expr.Trim();
			string parms = expr;
			// Reads an optional leading operator: a second '=' forms "<=", ">=" or "==", a lone
			// "=" becomes "==", and without an operator the comparison stays "==". Example: ">=3"
			// gives op ">=" and parms "3", while "7" gives op "==" and parms "7".
			if (expr.Length > 0 && ">=<".IndexOf(expr[0]) >= 0) {
				if (expr.Length > 1 && expr[1] == '=') {
					op = expr.Substring(0, 2);
					parms = expr.Substring(2);
				} else {
					op = expr.Substring(0, 1);
					parms = expr.Substring(1);
					if (op == "=") op = "==";
				}
			}
			// maxPos is passed as out, so this call replaces the -1 initializer with whatever the
			// helper produces for parms.
			VelmeTro.WinCE.HelperClasses.Helper.TryParse(parms, out maxPos);
		}

		public static MaxPosFilterExpr Factory 
		{
			get { return new MaxPosFilterExpr("FACTORY"); }
		}

		int maxPos = -1;

		/// <summary>
		/// After construction this is always one of "==", "&gt;=", "&lt;=", "&gt;" or "&lt;", the
		/// cases handled in IsMatching(Unit).
		/// </summary>
		string op = "==";

		public bool IsMatching (string key) 
		{
			return key.Length > 0 && key.ToLower() == "max";
		}

		public FKeyFilterExpr Parse (string expr) 
		{
			if (expr != null && expr.Length > 0) {
				return new MaxPosFilterExpr(expr);
			}
			return null;
		}

		private static int MaxPos (Unit u) 
		{
			// A unit without a Control, or a read failing with CommunicationException, reports -1.
			// Such a unit therefore passes "<1" and "<=0" and fails "==0" and ">=0".
			if (u != null && u.Control != null) {
				try {
					return u.Control.Max;
				} catch (CommunicationException) {
				}
			}
			return -1;
		}

		public bool IsMatching(Unit u) 
		{
			int uMaxPos = MaxPos(u);
			switch (op) {
				case "==": return uMaxPos == maxPos;
				case ">=": return uMaxPos >= maxPos;
				case ">":  return uMaxPos >  maxPos;
				case "<":  return uMaxPos <  maxPos;
				case "<=": return uMaxPos <= maxPos;
			}
			return false;
		}
	}

	
	/// <summary>
	/// Wraps another filter and inverts its answer at match time. ParseExpression builds these for
	/// leading '!' and links them through Other, so two nested negations cancel out.
	/// </summary>
	internal class NotFilterExpr : FKeyFilterExpr 
	{
		public static FKeyFilterExpr Factory 
		{
			get { return new NotFilterExpr(null); }
		}

		private FKeyFilterExpr otherFilterExpr;

		public FKeyFilterExpr Other 
		{
			get { return otherFilterExpr; }
			set { otherFilterExpr = value; }
		}

		public NotFilterExpr(FKeyFilterExpr otherFilterExpr) 
		{
			this.otherFilterExpr = otherFilterExpr;
		}

		public bool IsMatching (string key) 
		{
			return key == "!";
		}

		public FKeyFilterExpr Parse (string expr) 
		{
			return null;
		}

		public bool IsMatching(Unit u) 
		{
			// A Not with nothing attached matches nothing rather than everything.
			if (otherFilterExpr == null) return false;
			// Inverts the wrapped filter's whole answer, so "!u:nosepiece" is true only when no
			// unit anywhere in the tree is a nosepiece.
			return ! otherFilterExpr.IsMatching(u);
		}
	}

}
