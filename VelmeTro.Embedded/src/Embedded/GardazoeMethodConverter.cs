/*
 * Translates between HardwareModel.Method values and the integer method ids 0 to 31 that the
 * microscope uses in TCP commands, implementing CompoundMethods.IdConverter. CompoundMethods.Parse
 * calls FromHardware with each set position of a flag string, and the Current property uses
 * FromHardware on the reply to the "70028" query and ToHardware to build the "70029" set command.
 * Both directions go through the private RealMethod enum, so the two switches are inverses for the
 * 32 listed members. The converter holds no state, so its results do not depend on call order.
 */
namespace VelmeTro.Embedded
{
    /// <summary>
    /// Has no fields, so one instance gives the same answers to every caller and can be created
    /// with the empty constructor.
    /// </summary>
    internal class GardazoeMethodConverter : CompoundMethods.IdConverter
    {
        /// <summary>
        /// Hardware methods that are used by microscopes in TCP commands
        /// </summary>
        private enum RealMethod
        {
            /// <summary>
            /// Each value is a bit position counted from the right end of the flag string in
            /// CompoundMethods.Parse. For example, "0010" has its '1' at index 2 of 4, which Parse
            /// visits as hardware id 1, giving TL_PH.
            /// </summary>
            TL_BF = 0,
            TL_PH = 1,
            TL_DF = 2,
            TL_DIC = 3,
            TL_POL = 4,
            TL_IMC = 5,
            IL_BF = 6,
            IL_DF = 7,
            IL_DIC = 8,
            IL_POL = 9,
            FLUO = 10,
            FLUO_PH = 11,
            FLUO_DIC = 12,
            BF_BF = 13,
            CS = 14,
            FREE = 15,
            IL_MACRO = 16,
            RESERVED2 = 17,
            RESERVED3 = 18,
            RESERVED4 = 19,
            RESERVED5 = 20,
            RESERVED6 = 21,
            RESERVED7 = 22,
            RESERVED8 = 23,
            RESERVED9 = 24,
            RESERVED10 = 25,
            RESERVED11 = 26,
            RESERVED12 = 27,
            RESERVED13 = 28,
            RESERVED14 = 29,
            RESERVED15 = 30,
            RESERVED16 = 31,
            /// <summary>
            /// MAX takes the value 32, one past the last position. Neither switch has a case for
            /// it, so FromHardware(32) returns UNDEF.
            /// </summary>
            MAX
        }

        internal GardazoeMethodConverter()
        {
        }

        /// <summary>
        /// Converts a unique method id to a gardazoe hardware method id
        /// </summary>
        /// <param name="uniqueMethod">Unique method</param>
        /// <returns>Gardazoe hardware method id</returns>
        public int ToHardware(HardwareModel.Method uniqueMethod)
        {
            // Any method without a case here, UNDEF included, falls to default and yields -1. -1
            // is not a RealMethod value.
            switch (uniqueMethod)
            {
                case HardwareModel.Method.TL_BF: return (int)RealMethod.TL_BF;
                case HardwareModel.Method.TL_PH: return (int)RealMethod.TL_PH;
                case HardwareModel.Method.TL_DF: return (int)RealMethod.TL_DF;
                case HardwareModel.Method.TL_DIC: return (int)RealMethod.TL_DIC;
                case HardwareModel.Method.TL_POL: return (int)RealMethod.TL_POL;
                case HardwareModel.Method.TL_IMC: return (int)RealMethod.TL_IMC;
                case HardwareModel.Method.IL_BF: return (int)RealMethod.IL_BF;
                case HardwareModel.Method.IL_DF: return (int)RealMethod.IL_DF;
                case HardwareModel.Method.IL_DIC: return (int)RealMethod.IL_DIC;
                case HardwareModel.Method.IL_POL: return (int)RealMethod.IL_POL;
                // The unique enum spells this member Fluo while the hardware enum uses FLUO. The
                // pairing rests on the case itself, not on the names matching, and gives id 10.
                case HardwareModel.Method.Fluo: return (int)RealMethod.FLUO;
                case HardwareModel.Method.FLUO_PH: return (int)RealMethod.FLUO_PH;
                case HardwareModel.Method.FLUO_DIC: return (int)RealMethod.FLUO_DIC;
                case HardwareModel.Method.BF_BF: return (int)RealMethod.BF_BF;
                case HardwareModel.Method.CS: return (int)RealMethod.CS;
                case HardwareModel.Method.FREE: return (int)RealMethod.FREE;
                case HardwareModel.Method.IL_MACRO: return (int)RealMethod.IL_MACRO;
                case HardwareModel.Method.RESERVED2: return (int)RealMethod.RESERVED2;
                case HardwareModel.Method.RESERVED3: return (int)RealMethod.RESERVED3;
                case HardwareModel.Method.RESERVED4: return (int)RealMethod.RESERVED4;
                case HardwareModel.Method.RESERVED5: return (int)RealMethod.RESERVED5;
                case HardwareModel.Method.RESERVED6: return (int)RealMethod.RESERVED6;
                case HardwareModel.Method.RESERVED7: return (int)RealMethod.RESERVED7;
                case HardwareModel.Method.RESERVED8: return (int)RealMethod.RESERVED8;
                case HardwareModel.Method.RESERVED9: return (int)RealMethod.RESERVED9;
                case HardwareModel.Method.RESERVED10: return (int)RealMethod.RESERVED10;
                case HardwareModel.Method.RESERVED11: return (int)RealMethod.RESERVED11;
                case HardwareModel.Method.RESERVED12: return (int)RealMethod.RESERVED12;
                case HardwareModel.Method.RESERVED13: return (int)RealMethod.RESERVED13;
                case HardwareModel.Method.RESERVED14: return (int)RealMethod.RESERVED14;
                case HardwareModel.Method.RESERVED15: return (int)RealMethod.RESERVED15;
                case HardwareModel.Method.RESERVED16: return (int)RealMethod.RESERVED16;                      
                default: return -1;
            }
        }

        /// <summary>
        /// Converts a gardazoe hardware id to a unique method id
        /// </summary>
        /// <param name="hwMethod">Gardazoe hardware method id</param>
        /// <returns>Unique method</returns>
        public HardwareModel.Method FromHardware(int hwMethod)
        {
            // Parsing the 32 '1' characters that CompoundMethods builds for its All list calls
            // this with ids 0 through 31. Each of those ids hits a case here and returns a
            // different method.
            switch (hwMethod)
            {
                case (int)RealMethod.TL_BF: return HardwareModel.Method.TL_BF;
                case (int)RealMethod.TL_PH: return HardwareModel.Method.TL_PH;
                case (int)RealMethod.TL_DF: return HardwareModel.Method.TL_DF;
                case (int)RealMethod.TL_DIC: return HardwareModel.Method.TL_DIC;
                case (int)RealMethod.TL_POL: return HardwareModel.Method.TL_POL;
                case (int)RealMethod.TL_IMC: return HardwareModel.Method.TL_IMC;
                case (int)RealMethod.IL_BF: return HardwareModel.Method.IL_BF;
                case (int)RealMethod.IL_DF: return HardwareModel.Method.IL_DF;
                case (int)RealMethod.IL_DIC: return HardwareModel.Method.IL_DIC;
                case (int)RealMethod.IL_POL: return HardwareModel.Method.IL_POL;
                case (int)RealMethod.FLUO: return HardwareModel.Method.Fluo;
                case (int)RealMethod.FLUO_PH: return HardwareModel.Method.FLUO_PH;
                case (int)RealMethod.FLUO_DIC: return HardwareModel.Method.FLUO_DIC;
                case (int)RealMethod.BF_BF: return HardwareModel.Method.BF_BF;
                case (int)RealMethod.CS: return HardwareModel.Method.CS;
                case (int)RealMethod.FREE: return HardwareModel.Method.FREE;
                case (int)RealMethod.IL_MACRO: return HardwareModel.Method.IL_MACRO;
                case (int)RealMethod.RESERVED2: return HardwareModel.Method.RESERVED2;
                case (int)RealMethod.RESERVED3: return HardwareModel.Method.RESERVED3;
                case (int)RealMethod.RESERVED4: return HardwareModel.Method.RESERVED4;
                case (int)RealMethod.RESERVED5: return HardwareModel.Method.RESERVED5;
                case (int)RealMethod.RESERVED6: return HardwareModel.Method.RESERVED6;
                case (int)RealMethod.RESERVED7: return HardwareModel.Method.RESERVED7;
                case (int)RealMethod.RESERVED8: return HardwareModel.Method.RESERVED8;
                case (int)RealMethod.RESERVED9: return HardwareModel.Method.RESERVED9;
                case (int)RealMethod.RESERVED10: return HardwareModel.Method.RESERVED10;
                case (int)RealMethod.RESERVED11: return HardwareModel.Method.RESERVED11;
                case (int)RealMethod.RESERVED12: return HardwareModel.Method.RESERVED12;
                case (int)RealMethod.RESERVED13: return HardwareModel.Method.RESERVED13;
                case (int)RealMethod.RESERVED14: return HardwareModel.Method.RESERVED14;
                case (int)RealMethod.RESERVED15: return HardwareModel.Method.RESERVED15;
                case (int)RealMethod.RESERVED16: return HardwareModel.Method.RESERVED16;

                // Negative ids, and ids of 32 or more, come back as UNDEF. Parse drops UNDEF from
                // its lists. CompoundMethods also treats UNDEF as an empty cache, so caching it
                // from a "70028" reply makes the next read of Current query the microscope again.
                default: return HardwareModel.Method.UNDEF;
            }
        }
    }
}
