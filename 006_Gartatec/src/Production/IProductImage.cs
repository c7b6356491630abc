namespace Gartatec.Production
{
    using Gartatec.Xmlable;

    /// <summary>
    /// A demonstration image of a product (answered by ProductImage).
    /// </summary>
    public interface IProductImage : IXmlable
    {
        string FilePath { get; set; }
        string Uri { get; set; }
        string Description { get; set; }
    }
}
