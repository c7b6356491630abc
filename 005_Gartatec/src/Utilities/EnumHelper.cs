using System;
using System.Reflection;
using Gartatec.Droid.Utils;

namespace Gartatec.Utilities
{
    public static class EnumHelper
    {
        /// <summary>
        /// The attribute of the given type on the enum member, or null when the member has none.
        /// </summary>
        public static Attribute GetAttribute(Enum value, Type attributeType)
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute(attributeType);
        }

        public static string GetDescription(Enum value)
        {
            return value.GetDescription();
        }
    }
}
