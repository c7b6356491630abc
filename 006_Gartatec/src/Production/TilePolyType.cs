namespace Gartatec.Production
{
    /// <summary>
    /// The outline of a tile product.
    /// </summary>
    public enum TilePolyType
    {
        Rectangle,
        RegularTriangle,
        RegularHexagon,
        RegularOctagon,
        RegularDodecagon,
        IrregularOctagon,
        Circle,
        Irregular,
        BaseMolding,
    }
}
