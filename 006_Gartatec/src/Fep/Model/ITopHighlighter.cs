namespace Gartatec.Fep.Model
{
    /// <summary>
    /// A highlighter stroke that stands alone on a layer.
    /// </summary>
    public interface ITopHighlighter : IHighlighter, ITopLevelShape
    {
    }
}
