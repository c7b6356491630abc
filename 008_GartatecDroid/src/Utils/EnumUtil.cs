/*
 * Reads the DescriptionAttribute text of an enum value by reflecting on the member named by its
 * ToString. Returns an empty string when the attribute is absent.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Gartatec.Droid.Utils
{
    public static class EnumUtil
    {
        public static string GetDescription(this Enum enumVal)
        {
            return enumVal.GetType()
                .GetMember(enumVal.ToString())[0]
                .GetCustomAttribute<DescriptionAttribute>()?.Description ?? string.Empty;
        }
    }
}
