/*
 * Translates between the shared Method enumeration and one hardware family's integer method codes,
 * in both directions. ToHardware turns each supported Method into the ordinal of the private
 * RealMethod enumeration, and FromHardware reverses that, so a code produced by one maps back to
 * the same Method. Input outside the sixteen mapped entries gives -1 toward the hardware and
 * Method.UNDEF coming back. The class holds no state.
 */
using System;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
	/* Please keep this list synchronized with the list in HardwareModel/Unit.cs */
	internal class DiscoveryMethodConverter : CompoundMethods.IdConverter
	{
		internal DiscoveryMethodConverter()
		{
		}

		/// <summary>
		/// The code is the matching RealMethod member cast to int. For example, Method.Fluo becomes
		/// 10 and Method.TL_BF becomes 0. Any Method without a case, such as UNDEF, returns -1
		/// instead of throwing.
		/// </summary>
		public int ToHardware(Method uniqueMethod)
		{
			switch (uniqueMethod) {
			case Method.TL_BF:
				return (int)RealMethod.TL_BF;
			case Method.TL_PH:
				return (int)RealMethod.TL_PH;
			case Method.TL_DF:
				return (int)RealMethod.TL_DF;
			case Method.TL_DIC:
				return (int)RealMethod.TL_DIC;
			case Method.TL_POL:
				return (int)RealMethod.TL_POL;
			case Method.IL_BF:
				return (int)RealMethod.IL_BF;
			case Method.IL_OBL:
				return (int)RealMethod.IL_OBL;
			case Method.IL_DF:
				return (int)RealMethod.IL_DF;
			case Method.IL_DIC:
				return (int)RealMethod.IL_DIC;
			case Method.IL_POL:
				return (int)RealMethod.IL_POL;
			case Method.Fluo:
				return (int)RealMethod.FLUO;
			case Method.FLUO_PH:
				return (int)RealMethod.FLUO_PH;
			case Method.FLUO_DIC:
				return (int)RealMethod.FLUO_DIC;
			case Method.BF_BF:
				return (int)RealMethod.BF_BF;
			case Method.CS:
				return (int)RealMethod.CS;
			case Method.RESERVED1:
				return (int)RealMethod.RESERVED1;
			default:
				/* Exception: Wrong parameter */
				return -1;
			}
		}

		/// <summary>
		/// Integers 0 to 15 map back to their Method, so 12 gives FLUO_DIC. The value 16 (the MAX
		/// position), negatives and anything larger return Method.UNDEF.
		/// </summary>
		public Method FromHardware(int hwMethod)
		{
			switch (hwMethod) {
			case (int)RealMethod.TL_BF:
				return Method.TL_BF;
			case (int)RealMethod.TL_PH:
				return Method.TL_PH;
			case (int)RealMethod.TL_DF:
				return Method.TL_DF;
			case (int)RealMethod.TL_DIC:
				return Method.TL_DIC;
			case (int)RealMethod.TL_POL:
				return Method.TL_POL;
			case (int)RealMethod.IL_BF:
				return Method.IL_BF;
			case (int)RealMethod.IL_OBL:
				return Method.IL_OBL;
			case (int)RealMethod.IL_DF:
				return Method.IL_DF;
			case (int)RealMethod.IL_DIC:
				return Method.IL_DIC;
			case (int)RealMethod.IL_POL:
				return Method.IL_POL;
			case (int)RealMethod.FLUO:
				return Method.Fluo;
			case (int)RealMethod.FLUO_PH:
				return Method.FLUO_PH;
			case (int)RealMethod.FLUO_DIC:
				return Method.FLUO_DIC;
			case (int)RealMethod.BF_BF:
				return Method.BF_BF;
			case (int)RealMethod.CS:
				return Method.CS;
			case (int)RealMethod.RESERVED1:
				return Method.RESERVED1;
			default:
				return Method.UNDEF;
			}
		}

		/// <summary>
		/// Members take implicit values from 0 in declaration order, and those values are the
		/// hardware codes. Inserting or reordering a member shifts every later code. MAX only marks
		/// the end and is never produced.
		/// </summary>
		private enum RealMethod {
			TL_BF,             /* 0 si_field tl_brightfield */
			TL_PH,             /* 1 si_field tl_phasecontrast */
			TL_DF,             /* 2 si_field tl_darkfield */
			TL_DIC,            /* 3 si_field tl_dic */
			TL_POL,            /* 4 si_field tl_polarization */
			IL_BF,             /* 5 si_field il_brightfield */
			IL_OBL,            /* 6 si_field il_oblique */
			IL_DF,             /* 7 si_field il_darkfield */
			IL_DIC,            /* 8 si_field il_dic */
			IL_POL,            /* 9 si_field il_polarization */
			FLUO,            /*10 si_field FLUO */
			FLUO_PH,         /*11 si_field FLUO_PH */
			FLUO_DIC,        /*12 si_field FLUO_DIC */
			BF_BF,           /*13 si_field */
			CS,              /*14 si_field */
			RESERVED1,       /*15 si_field */
			MAX
		}
	}
}
