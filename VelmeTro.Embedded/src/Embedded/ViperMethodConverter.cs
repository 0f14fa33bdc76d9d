/*
 * Converts both ways between the shared Method enumeration and another hardware family's integer
 * codes, using the ordinals of its private RealMethod enumeration. The numbering matches the other
 * converter except at codes 1, 6 and 11, which mean IL_UV, IL_MACRO and BF_UV here. Using the
 * wrong converter therefore misreads those codes. Unmapped input gives -1 toward the hardware and
 * Method.UNDEF back.
 */
using System;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
	internal class ViperMethodConverter : CompoundMethods.IdConverter
	{
		internal ViperMethodConverter()
		{
		}

		/// <summary>
		/// Returns the RealMethod ordinal, so IL_MACRO gives 6 and BF_UV gives 11. Methods this
		/// family lacks, such as TL_PH, return -1.
		/// </summary>
		public int ToHardware(Method uniqueMethod)
		{
			switch (uniqueMethod) {
			case Method.TL_BF:
				return (int)RealMethod.TL_BF;
			case Method.IL_UV:
				return (int)RealMethod.IL_UV;
			case Method.TL_DF:
				return (int)RealMethod.TL_DF;
			case Method.TL_DIC:
				return (int)RealMethod.TL_DIC;
			case Method.TL_POL:
				return (int)RealMethod.TL_POL;
			case Method.IL_BF:
				return (int)RealMethod.IL_BF;
			case Method.IL_MACRO:
				return (int)RealMethod.IL_MACRO;
			case Method.IL_DF:
				return (int)RealMethod.IL_DF;
			case Method.IL_DIC:
				return (int)RealMethod.IL_DIC;
			case Method.IL_POL:
				return (int)RealMethod.IL_POL;
			case Method.Fluo:
				return (int)RealMethod.FLUO;
			case Method.BF_UV:
				return (int)RealMethod.BF_UV;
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
		/// Reverse lookup over 0 to 15, so code 1 becomes IL_UV. 16, negatives and larger values
		/// give Method.UNDEF.
		/// </summary>
		public Method FromHardware(int hwMethod)
		{
			switch (hwMethod) {
			case (int)RealMethod.TL_BF:
				return Method.TL_BF;
			case (int)RealMethod.IL_UV:
				return Method.IL_UV;
			case (int)RealMethod.TL_DF:
				return Method.TL_DF;
			case (int)RealMethod.TL_DIC:
				return Method.TL_DIC;
			case (int)RealMethod.TL_POL:
				return Method.TL_POL;
			case (int)RealMethod.IL_BF:
				return Method.IL_BF;
			case (int)RealMethod.IL_MACRO:
				return Method.IL_MACRO;
			case (int)RealMethod.IL_DF:
				return Method.IL_DF;
			case (int)RealMethod.IL_DIC:
				return Method.IL_DIC;
			case (int)RealMethod.IL_POL:
				return Method.IL_POL;
			case (int)RealMethod.FLUO:
				return Method.Fluo;
			case (int)RealMethod.BF_UV:
				return Method.BF_UV;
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
		/// Implicit values from 0 are the hardware codes, so declaration order fixes the protocol.
		/// MAX is only an end marker.
		/// </summary>
		private enum RealMethod {
			TL_BF,             /* 0 si_field tl_brightfield */
			IL_UV,             /* 1 si_field */
			TL_DF,             /* 2 si_field tl_darkfield */
			TL_DIC,            /* 3 si_field tl_dic */
			TL_POL,            /* 4 si_field tl_polarization */
			IL_BF,             /* 5 si_field il_brightfield */
			IL_MACRO,          /* 6 si_field */
			IL_DF,             /* 7 si_field il_darkfield */
			IL_DIC,            /* 8 si_field il_dic */
			IL_POL,            /* 9 si_field il_polarization */
			FLUO,             /*10 si_field FLUO */
			BF_UV,              /*11 si_field BF+UV */
			FLUO_DIC,      /*12 si_field FLUO_DIC */
			BF_BF,            /*13 si_field */
			CS,               /*14 si_field */
			RESERVED1,         /*15 si_field */
			MAX
		}
	}
}
