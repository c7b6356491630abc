/*
 * Checks that a length tolerance set in a using block loosens geometric equality only inside that
 * block and scales the route-link tolerance with it, and that rounding up ignores a tiny excess.
 */
using Gartatec.GeometryLib;
using Xunit;

namespace Gartatec.Tests
{
    public class GeometryRulesTests
    {
        [Fact]
        public void LengthToleranceScopesComparisonsAndRounding()
        {
            Assert.False(GeoMath.AreGeoEqual(1.0, 1.001));
            using (GeoMath.AlterLenTolerance(0.01))
            {
                Assert.True(GeoMath.AreGeoEqual(1.0, 1.001));
                Assert.Equal(0.1, GeoMath.GEO_ROUTE_LINK_TOLERANCE, 12);
            }
            Assert.False(GeoMath.AreGeoEqual(1.0, 1.001));
            // An excess of 0.0005 still rounds to 3, while 0.0012 rounds up to 4.
            Assert.Equal(3, GeoMath.RoundUpInt(3.0005));
            Assert.Equal(4, GeoMath.RoundUpInt(3.0012));
        }
    }
}
