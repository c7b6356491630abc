/*
 * Tells apart a surface described by vertices alone from one that also uses an index.
 */
namespace Gartatec.Fep.Drawing3D
{
    public enum SurfaceType
    {
        Vertex,
        VertexWithIndex
    }
}
