namespace Gartatec.Ext
{
    /// <summary>
    /// Attached to a 3D model as its data: the shape it was built from and the material used.
    /// </summary>
    public class ShapeData
    {
        public ShapeData(Gartatec.Fep.Model.IShape shape, Gartatec.Fep.Model.ShapeMaterial material = null)
        {
            Shape = shape;
            Material = material;
        }

        public Gartatec.Fep.Model.IShape Shape { get; private set; }
        public Gartatec.Fep.Model.ShapeMaterial Material { get; private set; }
    }
}
