/*
 * Turns boxed measurement values into display strings through Measure, and switches Measure's
 * shared static defaults to match a chosen unit. The three metric units all keep millimetre
 * precision and square-meter area. Feet and inches both use inch-fraction precision and
 * square-foot area.
 */
using Gartatec.Dimensions;

namespace Gartatec.Measurement
{
  public static class MeasureHelper
  {
    #region Public Methods

    /// <summary>
    /// Accepts a boxed double or PrecisionDouble. Any other type, including null (for which `is` is
    /// false), gives an empty string.
    /// </summary>
    public static string LengthToString(object obj)
    {
      if (obj is double)
      {
        return Measure.LengthToString((double)obj);
      }
      else if (obj is PrecisionDouble)
      {
        return Measure.LengthToString((PrecisionDouble)obj);
      }
      else
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Only a boxed double is formatted, so a PrecisionDouble gives an empty string here, unlike
    /// LengthToString.
    /// </summary>
    public static string AreaToString(object obj)
    {
      if (!(obj is double))
      {
        return string.Empty;
      }
      return Measure.AreaToString((double)obj);
    }

    #endregion
    /// <summary>
    /// Changes static Measure settings, so every later formatting call uses the new defaults. A
    /// unit not listed below leaves all settings as they were.
    /// </summary>
    public static void SetMeasurementByUnit(Units unit)
    {
      switch (unit)
      {
        case Units.mm:
          Measure.CurrentSystem = MeasureSystem.Metric;
          Measure.DefaultLengthUnit = LengthUnit.Millimeter;
          Measure.DefaultLengthPrecision = LengthPrecision.Millimeter;
          Measure.DefaultAreaUnit = AreaUnit.SquareMeter;
          break;
        case Units.cm:
          Measure.CurrentSystem = MeasureSystem.Metric;
          Measure.DefaultLengthUnit = LengthUnit.Centimeter;
          Measure.DefaultLengthPrecision = LengthPrecision.Millimeter;
          Measure.DefaultAreaUnit = AreaUnit.SquareMeter;
          break;
        case Units.m:
          Measure.CurrentSystem = MeasureSystem.Metric;
          Measure.DefaultLengthUnit = LengthUnit.Meter;
          Measure.DefaultLengthPrecision = LengthPrecision.Millimeter;
          Measure.DefaultAreaUnit = AreaUnit.SquareMeter;
          break;
        // Feet show lengths in linear feet but still round to inch fractions.
        case Units.ft:
          Measure.CurrentSystem = MeasureSystem.Imperial;
          Measure.DefaultLengthUnit = LengthUnit.LinearFeet;
          Measure.DefaultLengthPrecision = LengthPrecision.InchFraction;
          Measure.DefaultAreaUnit = AreaUnit.SquareFeet;
          break;
        case Units.inches:
          Measure.CurrentSystem = MeasureSystem.Imperial;
          Measure.DefaultLengthUnit = LengthUnit.InchFraction;
          // Inches are shown in fractions; the other units to their finest step.
          Measure.DefaultLengthPrecision = LengthPrecision.InchFraction;
          Measure.DefaultAreaUnit = AreaUnit.SquareFeet;
          break;
        default:
          break;
      }
    }
  }
}
