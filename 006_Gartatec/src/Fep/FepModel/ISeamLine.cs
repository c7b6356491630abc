namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// One line of a seam (answered by SeamLine).
    /// </summary>
    public interface ISeamLine : IFrameLine
    {
    }
}
