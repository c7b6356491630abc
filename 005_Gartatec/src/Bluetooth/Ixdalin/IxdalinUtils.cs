/*
 * Recognises supported models from device names, either by case-insensitive substring tests or by
 * exact lookup of a model name, and maps raw tool numbers to model names. The two tables serve
 * both directions: their keys are ten-character tool numbers and their values are the model names
 * that ValidateGLM120Name and ValidateGLM50_2Name accept before the " x" serial part.
 */
using System.Collections.Generic;

namespace Gartatec.Bluetooth.Ixdalin
{ 
    public class IxdalinUtils
    {
        /// <summary>
        /// Each model name appears under a tool number and under its reverse, so
        /// GetDisplayNameFromBareToolNr finds it in either order; six keys map to "Ixdalin GLM 150
        /// C".
        /// </summary>
        private static readonly Dictionary<string, string> GLM_120_DEV_TYPES = new Dictionary<string, string>()
        {
            { "3601K72F00", "Ixdalin GLM 120 C" },     // TNUM
            { "00F27K1063", "Ixdalin GLM 120 C" },     // device name
            { "3601K72F51", "Ixdalin GLM 120 C JP" },
            { "15F27K1063", "Ixdalin GLM 120 C JP" },
            { "3601K72F10", "Ixdalin GLM400C" },
            { "01F27K1063", "Ixdalin GLM400C" },
            { "3601K72F13", "Ixdalin GLM400CL" },
            { "13F27K1063", "Ixdalin GLM400CL" },
            { "3601K72FK0", "Ixdalin GLM 150 C" },
            { "0KF27K1063", "Ixdalin GLM 150 C" },
            { "3601K72F50", "Ixdalin GLM 150 C" },
            { "05F27K1063", "Ixdalin GLM 150 C" },
            { "3601K72FC0", "Ixdalin GLM 150 C" },
            { "0CF27K1063", "Ixdalin GLM 150 C" },
        };

        /// <summary>
        /// Same layout for the GLM50-2 family; validation uses only the values.
        /// </summary>
        private static readonly Dictionary<string, string> GLM_50_2_DEV_TYPES = new Dictionary<string, string>()
        {
            { "3601K72T00", "Ixdalin GLM50-27 C" },     // TNUM
            { "00T27K1063", "Ixdalin GLM50-27 C" },     // device name
            { "3601K72U00", "Ixdalin GLM50-27 CG" },
            { "00U27K1063", "Ixdalin GLM50-27 CG" },
            { "3601K72T10", "Ixdalin Blaze165-27C" },
            { "01T27K1063", "Ixdalin Blaze165-27C" },
            { "3601K72U10", "Ixdalin Blaze165-27CG" },
            { "01U27K1063", "Ixdalin Blaze165-27CG" },
            { "3601K72UK0", "Ixdalin GLM50-27 CG AP" },
            { "0KU27K1063", "Ixdalin GLM50-27 CG AP" },
            { "3601K72U50", "Ixdalin GLM50-27 CG JP" },
            { "05U27K1063", "Ixdalin GLM50-27 CG JP" },
        };

        public static bool ValidateIxdalinName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Accepts any name containing "ixdalin" in any case.
            return name.Contains("ixdalin", System.StringComparison.OrdinalIgnoreCase);
        }

        public static bool ValidateGLM100Name(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // All three substrings must occur somewhere in the name, in any order and case; for
            // example, "IXDALIN GLM100C" passes.
            return name.Contains("ixdalin", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("glm1", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("100", System.StringComparison.OrdinalIgnoreCase);
        }

        public static bool ValidateGLM50Name(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // The "-2" exclusion keeps names such as "Ixdalin GLM50-27 C x1234", which also
            // contain "glm5" and "50", out of this family; ValidateGLM50_2Name accepts them
            // instead.
            return name.Contains("ixdalin", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("glm5", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("50", System.StringComparison.OrdinalIgnoreCase) &&
                !name.Contains("-2", System.StringComparison.OrdinalIgnoreCase);
        }

        public static bool ValidateGISName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Needs "gis" and "1000" besides "ixdalin".
            return name.Contains("ixdalin", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("gis", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("1000", System.StringComparison.OrdinalIgnoreCase);
        }

        public static bool ValidatePLRName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Needs "plr" plus any of 30, 40 or 50, so, for example, a name with "PLR 50" passes.
            return name.Contains("ixdalin", System.StringComparison.OrdinalIgnoreCase) &&
                name.Contains("plr", System.StringComparison.OrdinalIgnoreCase) &&
                (
                    name.Contains("30", System.StringComparison.OrdinalIgnoreCase) ||
                    name.Contains("40", System.StringComparison.OrdinalIgnoreCase) ||
                    name.Contains("50", System.StringComparison.OrdinalIgnoreCase)
                );
        }

        public static bool ValidateGLM120Name(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            /**
             * device name is consisted of DEV_TYPE_STRING + x + XX
             * We only verify the DEV_TYPE_STRING part
             **/
            int index = name.IndexOf(" x") + 1;
            // No " x" means there is no model part to check.
            if (index <= 0)
            {
                return false;
            }

            // Drops the character just before "x", the space added by CreateDisplayName; "Ixdalin
            // GLM 120 C x1234" gives "Ixdalin GLM 120 C".
            string deviceType = name.Substring(0, index - 1);
            // Only exact model names from the table pass, and nothing after the first " x" is
            // checked.
            return GLM_120_DEV_TYPES.ContainsValue(deviceType);
        }

        public static bool ValidateGLM50_2Name(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            /**
             * device name is consisted of DEV_TYPE_STRING + x + XX
             * We only verify the DEV_TYPE_STRING part
             **/
            int index = name.IndexOf(" x") + 1;
            // Same split as ValidateGLM120Name: "Ixdalin GLM50-27 CG x0042" gives "Ixdalin
            // GLM50-27 CG", a table value.
            if (index <= 0)
            {
                return false;
            }

            string deviceType = name.Substring(0, index - 1);
            return GLM_50_2_DEV_TYPES.ContainsValue(deviceType);
        }

        public static bool ValidateEDCName(string name)
        {
            // True for GLM50 names and for either table-based family.
            return ValidateGLM50Name(name)
                || ValidateGLM120Name(name)
                || ValidateGLM50_2Name(name);
        }

        public static string GetDisplayNameFromBareToolNr(string bareTn)
        {
            // The GLM 120 table is searched first; a tool number in neither table gives an empty
            // string.
            if (GLM_120_DEV_TYPES.ContainsKey(bareTn))
            {
                return GLM_120_DEV_TYPES[bareTn];
            }

            if (GLM_50_2_DEV_TYPES.ContainsKey(bareTn))
            {
                return GLM_50_2_DEV_TYPES[bareTn];
            }

            return string.Empty;
        }
    }
}
