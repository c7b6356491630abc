using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Utilities
{
    /// <summary>
    /// Names made distinct from the names already in use.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// The name itself when it is free, else the name followed by the first free number from 2:
        /// "Room", "Room 2", "Room 3".
        /// </summary>
        public static string AllocateName(this string name, IEnumerable<string> usedNames)
        {
            var used = new HashSet<string>(usedNames.Where(n => n != null));
            if (!used.Contains(name))
                return name;

            for (int i = 2; ; i++)
            {
                string candidate = name + " " + i;
                if (!used.Contains(candidate))
                    return candidate;
            }
        }

        /// <summary>
        /// The name of a copy: "Kitchen copy", then "Kitchen copy 2" when that is taken.
        /// </summary>
        public static string CreateDuplicateName(this string name, IEnumerable<string> usedNames, string postfix)
        {
            return (name + " " + postfix).AllocateName(usedNames);
        }
    }
}
