/*
 * Defines a two-way converter between T1 and T2. ConvertBack returns a success flag paired with
 * the value. The single-type subclass is an identity converter whose ConvertBack reports success
 * for every value.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Util;
using Java.Lang;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;

namespace Gartatec.Droid.Utils
{
    public abstract class ValueConverter<T1,T2>
    {
        public abstract T2 Convert(T1 value);

        public abstract Tuple<bool,T1> ConvertBack(T2 value);
    }

    public class ValueConverter<T> : ValueConverter<T, T>
    {
        public override T Convert(T value)
        {
            return value;
        }

        public override Tuple<bool, T> ConvertBack(T value)
        {
            return new Tuple<bool, T>(true, value);
        }
    }
}
