/*
 * Holds a length as one double in logical units and builds it from imperial or metric parts. Feet
 * and inches go through the Measure conversion factors, while metres, decimetres and centimetres
 * use fixed factors of 1000, 100 and 10. Comparison, subtraction and the ordering operators all
 * work on Value alone. ToString hands Value to Measure.LengthToString for display.
 */
using System;
using Gartatec.Measurement;

namespace Gartatec.Dimensions
{
    /// <summary>
    /// A length in logical units (millimetres), made from feet, inches or metres and compared as a
    /// number.
    /// </summary>
    public struct Length : IComparable<Length>
    {
        public Length(double value)
        {
            Value = value;
        }

        /// <summary>
        /// The unit chosen in the settings.
        /// </summary>
        public static Units Unit { get; set; } = Units.FeetAndInches;

        public double Value { get; }

        public static Length FromInches(double inches)
        {
            return new Length(inches * Measure.LogicUnitPerInch);
        }

        public static Length FromFeet(double feet)
        {
            return new Length(feet * Measure.LogicUnitPerFoot);
        }

        public static Length FromFeetInches(double feet, double inches)
        {
            return new Length(feet * Measure.LogicUnitPerFoot + inches * Measure.LogicUnitPerInch);
        }

        /// <summary>
        /// The remainder is already in logical units.
        /// </summary>
        public static Length FromFeetInchesRemainder(double feet, double inches, double remainder)
        {
            // Converts the feet and inches first, then adds the remainder unchanged, so feet 0,
            // inches 0 and remainder 5 give a Value of 5.
            return new Length(FromFeetInches(feet, inches).Value + remainder);
        }

        public static Length FromMeter(double meters)
        {
            return new Length(meters * 1000);
        }

        public static Length FromMDmCm(double meters, double decimeters, double centimeters)
        {
            // For 1 m, 2 dm and 3 cm this gives 1000 + 200 + 30 = 1230.
            return new Length(meters * 1000 + decimeters * 100 + centimeters * 10);
        }

        public int CompareTo(Length other)
        {
            // Double.CompareTo orders NaN below every number, while the operators below return
            // false whenever either operand is NaN.
            return Value.CompareTo(other.Value);
        }

        public static Length operator -(Length a, Length b) { return new Length(a.Value - b.Value); }
        public static bool operator <(Length a, Length b) { return a.Value < b.Value; }
        public static bool operator >(Length a, Length b) { return a.Value > b.Value; }
        public static bool operator <=(Length a, Length b) { return a.Value <= b.Value; }
        public static bool operator >=(Length a, Length b) { return a.Value >= b.Value; }

        public override string ToString()
        {
            return Measure.LengthToString(Value);
        }
    }
}
