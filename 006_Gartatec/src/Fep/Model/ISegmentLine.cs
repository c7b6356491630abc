namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A segment of a poly line.
    /// </summary>
    public interface ISegmentLine : IFrameLine
    {
    }
}
