/*
 * Enumerations for volume, area and length units and precisions, a measure system switch, and a
 * delegate that maps one string to another.
 */
namespace Gartatec.Measurement
{
    /// <summary>
    /// CubicDecimeter and USGal share -6, so Enum.ToString on -6 may return either name.
    /// </summary>
    public enum VolumePrecision : int
    {
        CubicMillimeter = 0,
        CubicCentimeter = -3,
        CubicDecimeter = -6,
        CubicMeter = -9,
        USGalPercent = -4,
        USGal = -6,
    }

    public enum VolumeUnit : int { Liter = 0, CubicMeter = 1, USGal = 2, CubicFeet = 3, CubicCentimeter = 4 }

    public delegate string PreprocessString(string str);

    /// <summary>
    /// SquareFeetPercent shares -2 with SquareCentimeter, and SquareFeet shares -4 with
    /// SquareDecimeter, so the number alone does not tell metric from imperial.
    /// </summary>
    public enum AreaPrecision : int
    {
        SquareMillimeter = 0,
        SquareCentimeter = -2,
        SquareDecimeter = -4,
        SquareMeter = -6,
        SquareFeetPercent = -2, 
        SquareFeet = -4,
    }

    public enum AreaUnit : int { SquareMeter = 0, SquareFeet = 1, SquareYard = 2, SquareInch = 3 }

    /// <summary>
    /// InchFraction, Inch and Feet reuse 0, -1 and -2, the values of Millimeter, Centimeter and
    /// Decimeter. Millifoot (1) gives linear feet three decimals.
    /// </summary>
    public enum LengthPrecision : int
    {
        Millimeter = 0,
        Centimeter = -1,
        Decimeter = -2,
        Meter = -3,
        InchFraction = 0,
        Inch = -1,
        Feet = -2,
        Millifoot = 1,
    }

    public enum LengthUnit : int
    {
        Millimeter = 0,
        Centimeter = 1,
        Meter = 2,
        FeetInch = 3,
        LinearFeet = 4,
        FeetInchFraction = 5,
        InchFraction = 6,
        FeetInchPercent = 7,
        Yard = 8,
        Decimeter = 9,
        /// <summary>
        /// Inch and Feet are aliases for InchFraction (6) and LinearFeet (4), not separate units.
        /// </summary>
        Inch = InchFraction,
        Feet = LinearFeet,
    }

    public enum MeasureSystem : int { None = 0, Metric = 1, Imperial = 2}
}
