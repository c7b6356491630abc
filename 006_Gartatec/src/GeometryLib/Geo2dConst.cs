namespace Gartatec.GeometryLib
{
    /// <summary>
    /// Whole turns in radians, as the tiling code names them.
    /// </summary>
    public static class Geo2dConst
    {
        public const double RAD_180 = GeoMath.PI;
        public const double RAD_360 = GeoMath.PIm2;
    }
}
