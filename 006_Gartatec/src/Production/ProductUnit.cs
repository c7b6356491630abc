namespace Gartatec.Production
{
    /// <summary>
    /// The unit a product is sold and counted in. Every member is listed in ProductBase's unit switches.
    /// </summary>
    public enum ProductUnit
    {
        None,
        Centimeter,
        Meter,
        LinearFeet,
        SquareMeter,
        SquareFeet,
        SquareYard,
        Liter,
        CubicMeter,
        USGal,
        Each,
    }
}
