/*
 * Answers yes/no questions about the attached stand, read fresh from Global.theHAL.Microscope on
 * every call. Most checks test substrings of the stand's Name or null-check optional components,
 * and return false when no microscope is present. IsExternalDisplay and IsSPIMStand return true in
 * demo mode before that check. Some predicates build on others: IsSepiaStand and IsObliqueStand
 * use IsViperStative, IsObliqueStand also uses IsPioneerM, and IsExternalDisplay uses IsFSCStative
 * and IsDaliLED4000. Two helpers test Method enum values numerically, and one parses integers
 * without throwing.
 */
using System;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.WinCE.HelperClasses
{
	public static class Helper
	{
		/// <summary>
		/// Compares the enum's underlying integer: 300 and 301 give true, 299 gives false.
		/// </summary>
		public static bool IsCombiMethod(Method theMethod)
		{
			if ((int)theMethod >= 300)
				return true;

			return false;
		}

		/// <summary>
		/// Any exception from Int32.Parse gives false with result set to 0, e.g. "42" gives true
		/// and 42, "4x" gives false and 0, and "3000000000" overflows and gives false.
		/// </summary>
		public static bool TryParse(string s, out Int32 result)
		{
			try
			{
				result = Int32.Parse(s);
				return true;
			}
			catch (Exception)
			{
				result = 0;
			}

			return false;
		}

		public static bool IsILDICMethod(Method theMethod)
		{
			// Only the exact integer value 203 matches.
			if ((int)theMethod == 203)
				return true;
			
			return false;
		}

		/// <summary>
		/// True only when both the microscope and its MemoryFunction object exist.
		/// </summary>
		public static bool IsMemoryFunctionSupported()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;
			Embedded.MemoryFunction MF = _theMicroscope.MemoryFunction;
			if (MF == null)
				return false;

			return true;
		}

		public static bool IsCFSStative()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Name.IndexOf("CFS") >= 0)
				return true;

			return false;
		}

		/// <summary>
		/// Matches every stand IsCFSStative matches, plus any name containing "-CS".
		/// </summary>
		public static bool IsCSStative()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Name.IndexOf("CFS") >= 0 || _theMicroscope.Name.IndexOf("-CS") >= 0)
				return true;

			return false;
		}

		/// <summary>
		/// Returns true regardless of hardware.
		/// </summary>
		public static bool DisableStageMouseDown()
		{
			return true;
		}		

		public static bool IsViperStative()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope=Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;
				
			// The demo stand type can make this true without a matching name, but only once a
			// microscope object exists.
			if (_theMicroscope.Name.IndexOf("DM12000M") > -1 || _theMicroscope.Name.IndexOf("DM8000M") > -1 || Global.theInitStatus.DemoStandType == Embedded.StandType.DMI8_M)
				return true;

			return false;
		}

		public static bool IsFSStative()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Name.IndexOf("DM6000B-FS") >= 0 || _theMicroscope.Name.IndexOf("DM6B-Z-FS") >= 0)
				return true;

			return false;
		}

		public static bool IsLED7000Plugin()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.DaliLED != null && _theMicroscope.DaliLED.Name == "LED_7000")
				return true;

			return false;
		}

		public static bool IsFSCStative()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Name.IndexOf("FSC") >= 0)
				return true;

			return false;
		}

		public static bool IsPioneer()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Name.IndexOf("DMI8") >= 0)
				return true;

			return false;
		}

		public static bool IsPioneerM()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Microscope.IsPioneerM)
				return true;

			return false;
		}

		public static bool IsSepiaStand()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			// A name containing "DM8" that IsViperStative already claims is excluded, so "DM8000M"
			// gives false.
			if (_theMicroscope != null && (_theMicroscope.Name.Contains("DM8") && !IsViperStative()))
				return true;

			return false;
		}

		public static bool IsUniverse()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			// The length check guards the Name[3] access below.
			if (_theMicroscope == null || _theMicroscope.Name.Length < 4)
				return false;

			// The name must start with "DM4" or "DM6" and have B, M or P at index 3: "DM4B" gives
			// true, while "DM6000B" has '0' there and gives false.
			if (_theMicroscope.Name.IndexOf("DM4")==0 || _theMicroscope.Name.IndexOf("DM6")==0)
				if (_theMicroscope.Name[3] == 'B' || _theMicroscope.Name[3] == 'M' || _theMicroscope.Name[3] == 'P')
					return true;

			return false;
		}

		public static bool IsObliqueStand()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;
			Embedded.ILApertureDiaphragm l = _theMicroscope.ILApertureDiaphragm;
			if (l == null)
				return false;

			// Requires both the stand type and oblique motorization of the aperture diaphragm;
			// either alone gives false.
			if (((IsViperStative() || IsPioneerM()) && l.Motorization == Embedded.HardwareModel.MotorizationType.Oblique))
				return true;

			return false;
		}
		
		public static bool IsDaliLED4000()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.Name.IndexOf("LED_4000") >= 0)
				return true;

			return false;
		}

		public static bool IsExternalDisplay()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			// Demo mode is checked before the null test, so it yields true even with no
			// microscope.
			if (Global.DemoMode)
				return true;
			if (_theMicroscope == null)
				return false;
			
			// The checks run in order and the first that applies decides: FSC stands compare the
			// MicroscopeJanus IOName, LED 4000 stands compare the DaliLED4000Stand IOName, and all
			// others compare the Microscope IOName.
			if (IsFSCStative())
				if (_theMicroscope.MicroscopeJanus.IOName != "USB-PULT")
					return true;
				else
					return false;

			if (IsDaliLED4000())
				if (_theMicroscope.DaliLED4000Stand.IOName != "USB-Pult")
					return true;
				else
					return false;

			if (_theMicroscope.Microscope.IOName != "USB-PULT")
				return true;
			
			return false;
		}

        public static bool HasFunctionKeys()
        {
            Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
            // Defers to the FKeys component; no FKeys component counts as having no function keys.
            if (_theMicroscope != null && _theMicroscope.FKeys != null)
                return _theMicroscope.FKeys.HasFunctionKeys;

            return false;
        }

        public static bool IsSPIMStand()
		{
			bool theRet = false;

			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if(Global.DemoMode)
				return true;
			if (_theMicroscope == null || _theMicroscope.CondenserTurret == null)
				return false;

			// Requires an exact, case-sensitive condenser name; a null CondenserTurret was already
			// rejected above.
			if (_theMicroscope.CondenserTurret.CondenserName == "SPIM")
				theRet = true;

			return theRet;
		}

		public static bool IsZDriveSupported()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;
			Embedded.ZDrive z = _theMicroscope.ZDrive;
			if (z == null)
				return false;

			// Only the two PlanApo kinds count as a supported Z drive.
			switch (z.Motorization)
			{
				case Embedded.HardwareModel.MotorizationType.PlanApoZDrive:
				case Embedded.HardwareModel.MotorizationType.PlanApoZDrive_OneLines:
					return true;
				default:
					return false;
			}
		}

		public static bool IsStageSupported()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			// A stage whose Max.X is zero or negative counts as unsupported.
			if (_theMicroscope.Stage != null && _theMicroscope.Stage.Max.X >0)
				return true;

			return false;
		}

		public static bool IsFSCStagesSupported()
		{
			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			// Both the left and the right stage must be present.
			if (_theMicroscope.Stage != null && _theMicroscope.StageRight != null)
				return true;

			return false;
		}

		public static bool IsLEDAFSupported()
		{

			Embedded.Hal.EHALMicroscope _theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope == null)
				return false;

			if (_theMicroscope.LEDAutofocus != null)
				return true;

			return false;
		}
	}
}
