/*
 * Holds a version string and offers static helpers that drop a trailing build number and compare
 * version strings part by part. Convert turns each part into its number times 1000 plus a beta
 * offset, and the private Compare walks the two arrays, so a beta part sorts below the plain
 * release of the same number.
 */
using System;

namespace VelmeTro.Embedded
{
    using System.Text.RegularExpressions;

    public class UpdatableVersion
    {
        private String version;

        public UpdatableVersion()
        {
            version = "";
        }

        /// <summary>
        /// Gets or Sets current version.
        /// </summary>
        public string Version
        {
            get
            {
                return version;
            }

            set
            {
                version = value;
            }
        }

        public static String GetVersionWithoutBuildNo(String version)
        {
            // Commas and dots both split, and the join uses dots: "1,2.3.4" gives "1.2.3", while
            // "1.2" has only two parts and comes back unchanged.
            String[] parts = version.Split(",.".ToCharArray());
            if (parts.Length <= 2)
                return version;

            return String.Join(".", parts, 0, parts.Length - 1);
        }

        public static int[] Convert(string version)
        {
            version = version.Trim();
            // Leading letters are stripped one at a time, so "V1.2" becomes "1.2".
            Regex ignoreStart = new Regex("^[a-zA-Z]");
            while( ignoreStart.Match(version).Success )
            {
                version = version.Substring(1);
            }
            string[] parts = version.Split(",.".ToCharArray());
            if (parts.Length > 0)
            {
                int[] ints = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    ints[i] = 0;
                    // A plain number keeps the offset 1000, "_b" followed by a number uses that
                    // number, and "_b" alone uses 0: "3" gives 4000, "3_b2" gives 3002 and "3_b"
                    // gives 3000; a part with no number and no underscore gives 1000, and "3_x"
                    // keeps the offset and gives 4000.
                    int betaVersion = 1000;
                    if (!TryParse(parts[i], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out ints[i]))
                    {
                        int underscore = parts[i].IndexOf('_');
                        if (underscore >= 0)
                        {
                            if (underscore > 0)
                            {
                                TryParse(parts[i].Substring(0, underscore), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out ints[i]);
                            }
                            if (underscore + 1 < parts[i].Length)
                            {
                                if (parts[i][underscore + 1] == 'b' || parts[i][underscore + 1] == 'B')
                                {
                                    betaVersion = 0;
                                    if (underscore + 2 < parts[i].Length)
                                    {
                                        TryParse(parts[i].Substring(underscore + 2), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out betaVersion);
                                    }
                                }
                            }
                        }
                    }
                    ints[i] = ints[i] * 1000 + betaVersion;
                }
                return ints;
            }
            else
            {
                return new int[0];
            }
        }

        /// <summary>
        /// Parsing always uses integer style and invariant culture; only FormatException is caught,
        /// so an OverflowException from a too-large part propagates.
        /// </summary>
        private static bool TryParse(string parts, System.Globalization.NumberStyles Integer, IFormatProvider InvariantCulture, out int result)
        {
            bool back = false;
            try
            {
                result = int.Parse(parts, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                back = true;
            }
            catch (FormatException)
            {
                result = 0;
                back = false;
            }

            return back;
        }

        private static int Compare(int[] arr0, int[] arr1)
        {
            // A null or empty array is treated as a single 0.
            if (arr0 == null || arr0.Length == 0)
            {
                int[] newInts = new int[1];
                arr0 = newInts;
            }
            if (arr1 == null || arr1.Length == 0)
            {
                int[] newInts = new int[1];
                arr1 = newInts;
            }

            for (int i = 0; i < arr0.Length || i<arr1.Length; i++)
            {
                // A missing position counts as 1000, the value of a plain 0 part: "1.2" is [2000,
                // 3000] and "1.2.0" is [2000, 3000, 1000], so they compare equal.
                int part0 = (i < arr0.Length ? arr0[i] : 1000);
                int part1 = (i < arr1.Length ? arr1[i] : 1000);
                if (part0 < part1)
                    return -1;
                else if (part0 != part1)
                    return 1;
            }
            return 0;
        }

        public static int Compare(string version0, string version1)
        {
            // Returns -1, 0 or 1; for example "1.2_b5" against "1.2" compares 2005 with 3000 at
            // the second position and returns -1.
            return Compare(Convert(version0), Convert(version1));
        }
    }
}
