// Stand-in for the Android host: Java's boxed values (Integer, Float, Double, Long, Boolean), which the
// app puts in LiveData, tags and bundles.
using System.Globalization;

namespace Java.Lang
{
    public abstract class Number : Object
    {
        public abstract double DoubleValue();
        public virtual float FloatValue() => (float)DoubleValue();
        public virtual int IntValue() => (int)DoubleValue();
        public virtual long LongValue() => (long)DoubleValue();
    }

    public sealed class Integer : Number
    {

        public Integer(int value) { Value = value; }
        public int Value { get; }
        public override double DoubleValue() => Value;
        public override int IntValue() => Value;
        /// <summary>
        /// Uses .NET's int.Parse, which accepts surrounding spaces and throws FormatException,
        /// while Java's parseInt throws NumberFormatException for " 12".
        /// </summary>
        public static int ParseInt(string s) => int.Parse(s, CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.Value == Value;
        public override int GetHashCode() => Value;
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        public static implicit operator int(Integer i) => i.Value;
        public static implicit operator Integer(int i) => new Integer(i);
    }

    public sealed class Long : Number
    {
        public Long(long value) { Value = value; }
        public long Value { get; }
        public override double DoubleValue() => Value;
        public override long LongValue() => Value;
        public override bool Equals(object obj) => obj is Long l && l.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        public static implicit operator long(Long l) => l.Value;
    }

    public sealed class Float : Number
    {
        public Float(float value) { Value = value; }
        public Float(double value) { Value = (float)value; }
        public float Value { get; }
        public override double DoubleValue() => Value;
        public override float FloatValue() => Value;
        /// <summary>
        /// 0f and -0f count as equal here, as .NET's float.Equals holds them, while Java's
        /// Float.equals tells them apart.
        /// </summary>
        public override bool Equals(object obj) => obj is Float f && f.Value.Equals(Value);
        public override int GetHashCode() => Value.GetHashCode();
        /// <summary>
        /// Prints 1.0f as "1", while Java's Float.toString always keeps a fraction ("1.0");
        /// Double.ToString below does the same.
        /// </summary>
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        public static implicit operator float(Float f) => f.Value;
    }

    public sealed class Double : Number
    {
        public Double(double value) { Value = value; }
        public double Value { get; }
        public override double DoubleValue() => Value;
        public override bool Equals(object obj) => obj is Double d && d.Value.Equals(Value);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        public static implicit operator double(Double d) => d.Value;
    }

    public sealed class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Class Type = Class.FromType(typeof(bool));

        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public override bool Equals(object obj) => obj is Boolean b && b.Value == Value;
        public override int GetHashCode() => Value ? 1231 : 1237;
        public override string ToString() => Value ? "true" : "false";
        public static implicit operator bool(Boolean b) => b.Value;
    }
}
