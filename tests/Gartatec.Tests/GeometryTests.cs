using System.Globalization;
using System.Threading;
using Gartatec.Measurement;
using Xunit;

namespace Gartatec.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void LengthTextReadsInAnyUnitAndWritesInTheDefault()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Measure.CurrentSystem = MeasureSystem.Metric;
            Measure.DefaultLengthUnit = LengthUnit.Meter;

            PrecisionDouble cm = Measure.StringToPrecisionLength("280 cm").Value;
            Assert.Equal(2800, cm.Value, 9);
            Assert.Equal("2.80M", Measure.LengthToString(cm));
            LengthUnit? unit;
            PrecisionDouble fi = Measure.StringToPrecisionLength("10'6-1/2\"", out unit).Value;
            Assert.Equal(LengthUnit.FeetInchFraction, unit);
            Assert.Equal((10 * 12 + 6.5) * 25.4, fi.Value, 9);
            Assert.Equal("10'6-1/2\"", Measure.LengthToString(fi, LengthUnit.FeetInchFraction));
            Assert.Null(Measure.StringToPrecisionLength("cm"));
        }

        [Fact]
        public void PrecisionDoubleKeepsDigitsThroughSumsAndText()
        {
            PrecisionDouble sum = PrecisionDouble.PreciseAdd(new PrecisionDouble(0.1, 2), new PrecisionDouble(0.2, 1));
            Assert.Equal(0.3, sum.Value);
            Assert.Equal(2, sum.Precision);
            Assert.Equal(sum, PrecisionDouble.FromString(sum.ToString()));
            PrecisionDouble length = new PrecisionDouble(2805, LengthPrecision.Centimeter);
            Assert.Equal(2810, length.PreciseValue);
            Assert.Equal(length, PrecisionDouble.FromString(length.ToString()));
            Assert.Null(PrecisionDouble.FromString("abc"));
        }
    }
}
