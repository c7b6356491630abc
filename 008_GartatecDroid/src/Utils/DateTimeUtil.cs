/*
 * Gives the current UTC time as whole milliseconds since the Unix epoch.
 */
using System;

namespace Gartatec.Droid.Utils
{
    public static class DateTimeUtil
    {
        public static long GetTimestamp()
        {
            var ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
            return (long)ts.TotalMilliseconds;
        }
    }
}
