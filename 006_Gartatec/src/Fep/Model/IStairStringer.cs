namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A stringer line of a stair.
    /// </summary>
    public interface IStairStringer : IFrameLine, IFoldable
    {
    }
}
