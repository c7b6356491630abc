/*
 * Orders strings that end in digits by their leading text and then by the value of the trailing
 * number, so "Room2" comes before "Room10". Any string without a parsable trailing number is
 * compared as plain text; IsAlphanumeric separately tests for the text-then-digits pattern.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.Model
{
    public class AlphanumericCmper : IComparer<string>
    {
        static public readonly AlphanumericCmper Instance = new AlphanumericCmper();
        /// <summary>
        /// Prefixes are compared first with culture-sensitive string.Compare, and only equal
        /// prefixes fall through to the numbers: "Room2" vs "Room10" gives 2 - 10 = -8, so Room2
        /// sorts first.
        /// </summary>
        public int Compare(string lhs, string rhs)
        {
            string l_alp, r_alp;
            int? l_num, r_num;
            AlphanumericCmper.GetAlphanumeric(lhs, out l_alp, out l_num);
            AlphanumericCmper.GetAlphanumeric(rhs, out r_alp, out r_num);
            if (l_num.HasValue && r_num.HasValue)
            { // Both are alphanumeric
                int si = string.Compare(l_alp, r_alp);
                if (si != 0)
                    return si;
                else
                    return l_num.Value - r_num.Value;
            }
            else
            { // One of them is not alphanumeric
                return string.Compare(lhs, rhs);
            }
        }

        /// <summary>
        /// True unless a non-digit follows a digit: "AB12" and "12" pass, "A1B" fails, and null or
        /// empty counts as true.
        /// </summary>
        public static bool IsAlphanumeric(string str)
        {
            if (string.IsNullOrEmpty(str))
                return true;
            bool prev_is_num = false;
            foreach (var ch in str)
            {
                var cur_is_num = IsNumeric(ch);
                if (prev_is_num && !cur_is_num) // Number must be the latter part
                    return false;
                prev_is_num = cur_is_num;
            }
            return true;
        }

        /// <summary>
        /// Scans back over ASCII digits from the end; for "Room10" len stops at 4, giving "Room"
        /// and 10, while "123" gives an empty prefix and 123.
        /// </summary>
        private static void GetAlphanumeric(string str, out string alp, out int? num)
        {
            if (string.IsNullOrEmpty(str))
            {
                alp = string.Empty;
                num = null;
                return;
            }
            int len = str.Length;
            // Search back to search the number
            for (; len > 0; --len)
            {
                var c = str[len - 1];
                if (!IsNumeric(c))
                {
                    break;
                }
            }
            if (len == str.Length) // Last character is not a digit - no trailing number
            {
                alp = str;
                num = null;
            }
            else
            {
                int i;
                if (int.TryParse(str.Substring(len), out i)
                )
                {
                    num = i;
                    alp = str.Substring(0, len);
                }
                else
                {
                    // A digit run too large for int fails TryParse, so the whole string stays text
                    // and Compare falls back to a plain comparison.
                    alp = str;
                    num = null;
                }
            }
        }

        private static bool IsNumeric(char ch)
        {
            return (ch >= '0' && ch <= '9');
        }
    }

}
