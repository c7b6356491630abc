/*
 * Converts degrees to radians by multiplying by π/180; for example, 180.0 becomes Math.PI.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using System;

namespace Gartatec.Droid.Utils
{
    public static class NumericHelper
    {
        public static double ToRadians(this double val)
        {
            return (Math.PI / 180) * val;
        }
    }
}
