namespace Gartatec.Production
{
    using System.Collections.Generic;

    /// <summary>
    /// A product made of other products (a tile pattern, a multi product).
    /// </summary>
    public interface IProductCombo : IProduct
    {
        IList<IProduct> ChildProducts { get; }
    }
}
