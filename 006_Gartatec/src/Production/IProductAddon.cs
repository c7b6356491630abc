namespace Gartatec.Production
{
    using Gartatec.Xmlable;

    /// <summary>
    /// An add-on product and the method that gives its usage (answered by ProductBase.ProductAddon).
    /// </summary>
    public interface IProductAddon : IXmlable
    {
        IProduct Product { get; }
        AddonMethod Method { get; set; }
    }
}
