namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// A segment of a 3D walk route, straight or arc.
    /// </summary>
    public interface IWalk3DLine : ISegmentLine
    {
    }
}
