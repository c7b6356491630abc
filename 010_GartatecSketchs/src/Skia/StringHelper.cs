/*
 * Splits text at carriage returns and line feeds, dropping empty pieces so that blank lines
 * disappear.
 */
using System;

namespace Gartatec.Sketchs.Skia
{
    public static class StringHelper
    {
        public static string[] Lines(this string s)
        {
            // For example, a\r\n\r\nb yields just a and b.
            return s.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
