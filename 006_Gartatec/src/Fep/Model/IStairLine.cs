namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A line of a stair outline.
    /// </summary>
    public interface IStairLine : IFrameLine
    {
    }
}
