/*
 * Wraps a few Windows CE core calls from coredll.dll in one stateless class: free physical memory
 * in kilobytes, switching the display backlight through a driver escape, dividing memory pages by
 * percentage, and touch calibration followed by a registry flush. The structures and enums supply
 * the argument layouts and command codes that the native calls fill or read by reference. No
 * handle outlives a single method call, so the methods can be called in any order.
 */
using System;
using System.Windows.Forms;

namespace VelmeTro.WinCE
{
	#region Local structures

	/// <summary>
	/// Passed by reference to ExtEscape as both the input and the return buffer, with its
	/// marshalled size sent beside each.
	/// </summary>
	public struct ContrastCmdInputParm
	{
		/// <summary>
		/// Command
		/// </summary>
		public int command;
		/// <summary>
		/// Command parameter
		/// </summary>
		public int parm;
	}

	/// <summary>
	/// Filled in place by GlobalMemoryStatus; GetGlobalMemory reads only dwAvailPhys.
	/// </summary>
	public struct sMEMORYSTATUS
	{
		public int dwLength;
		public int dwMemoryLoad;
		public int dwTotalPhys;
		public int dwAvailPhys;
		public int dwTotalPageFile;
		public int dwAvailPageFile;
		public int dwTotalVirtual;
		public int dwAvailVirtual;
	} ;

	#endregion

	#region Local enumeration

	/// <summary>
	/// The first member is the escape code; the rest are values for the command field.
	/// </summary>
	public enum eCONTRAST
	{
		CONTRASTCOMMAND = 6149,
		CONTRAST_CMD_GET = 0,
		CONTRAST_CMD_SET = 1,
		CONTRAST_CMD_INCREASE = 2,
		CONTRAST_CMD_DECREASE = 3,
		CONTRAST_CMD_DEFAULT = 4,
		CONTRAST_CMD_MAX = 5,
		ESC_QUERYESCSUPPORT = 8
	}

	/// <summary>
	/// The first member is the escape code passed to ExtEscape; the rest go in the command field,
	/// where DisplayEnableBacklight uses ON and OFF.
	/// </summary>
	public enum eBACKLIGHT
	{
		BACKLIGHTCOMMAND = 6153,
		BACKLIGHT_CMD_ON = 0,
		BACKLIGHT_CMD_OFF = 1,
		BACKLIGHT_CMD_GET = 2
	}

	#endregion

	public class CoreWrapperClass : IDisposable
	{
		#region DllImports

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern int GlobalMemoryStatus(ref sMEMORYSTATUS pnid);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern int ExtEscape(IntPtr hdc, int iCommand, int iSizeContrastCmdInputParam, ref ContrastCmdInputParm InputParam, int iSizeContrastCmdInputParm, ref ContrastCmdInputParm ReturnParam);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern IntPtr CreateDC(string sDriver, string lpszDevice, string lpszOutput, int lpInitData);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern bool DeleteDC(IntPtr hdc);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern int SetSystemMemoryDivision(int iDivder);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern bool GetSystemMemoryDivision(ref int StorePages, ref int RamPages, ref int PageSize);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern bool TouchCalibrate();

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		internal static extern bool RegFlushKey(UInt64 hkey);

		#endregion
		public CoreWrapperClass ()
		{
		}

		/// <summary>
		/// There are no native handles held between calls, so this only suppresses finalization.
		/// </summary>
		public void Dispose ()
		{
			GC.SuppressFinalize (this);
		}

		public int GetGlobalMemory ()
		{
			sMEMORYSTATUS mem_status = new sMEMORYSTATUS ();
			try {
				GlobalMemoryStatus (ref mem_status);
				// Bytes become kilobytes by integer division, e.g. 5,000,000 bytes gives 4882.
				return mem_status.dwAvailPhys / 1024;
			}
			catch (Exception ex) {
				string mesg = ex.Message;
				// -1 tells the caller the native call threw instead of returning a size.
				return -1;
			}
		}

		public void DisplayEnableBacklight (bool bState, Form frm)
		{
			// With a null form nothing is sent to the driver.
			if (frm != null) {
				ContrastCmdInputParm InputParam = new ContrastCmdInputParm ();
				ContrastCmdInputParm ReturnedData = new ContrastCmdInputParm ();

				if (bState == true) {
					InputParam.command = (int)eBACKLIGHT.BACKLIGHT_CMD_ON;
				} else {
					InputParam.command = (int)eBACKLIGHT.BACKLIGHT_CMD_OFF;
				}

				InputParam.parm = 0;

				// The device context is opened on the named display driver only for this escape
				// and deleted right after it.
				IntPtr hDc = CreateDC ("DDI_S3C2440.dll", null, null, 0);
				ExtEscape(hDc, (int)eBACKLIGHT.BACKLIGHTCOMMAND, System.Runtime.InteropServices.Marshal.SizeOf(InputParam), ref InputParam, System.Runtime.InteropServices.Marshal.SizeOf(ReturnedData), ref ReturnedData);
				DeleteDC (hDc);
			}
		}

		/// <summary>
		/// Set the memory usage of the OS.
		/// </summary>
		/// <param name="iDivider">How many % of the whole memory reserved for non kernel (non OS) memory usage.</param>
		public void SetSystemMemoryDivider (int iDivider)
		{
			int StoreAmount = 0;
			int RamAmount = 0;
			int PageSize = 0;
			GetSystemMemoryDivision (ref StoreAmount, ref RamAmount, ref PageSize);
			int iSummery = (StoreAmount + RamAmount);
			// The result is the page count left after iDivider percent, truncated: 1000 store plus
			// 3000 RAM pages with iDivider 25 gives 4000*75/100 = 3000.
			int iDiv = (iSummery * (100 - iDivider)) / 100;
			SetSystemMemoryDivision (iDiv);
		}

		public bool TouchCalibration ()
		{
			bool bReturnValue = TouchCalibrate ();
			// The flush runs only after a successful calibration, so a failed one leaves the
			// registry as it was.
			if (bReturnValue == true) {
				// Save the result in the registry
				RegFlushKey (0x80000002);
			}

			return bReturnValue;
		}
	}
}
