namespace Gartatec.Production
{
    using Gartatec.Xmlable;

    /// <summary>
    /// Adds a named piece of extra data to every product (ProductBase.Extenders).
    /// </summary>
    public interface IProductExtender
    {
        string Name { get; }
        IXmlable CreateData();
    }
}
