/*
 * Lists all values of an enum type, either as the enum itself or cast element by element to TDest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Droid.Utils
{
    public static class CommonUtil
    {
        public static List<T> EnumToList<T>()
        {
            return EnumToList<T, T>();
        }

        public static List<TDest> EnumToList<TEnum, TDest>()
        {
            return Enum.GetValues(typeof(TEnum)).Cast<TDest>().ToList();
        }
    }
}
