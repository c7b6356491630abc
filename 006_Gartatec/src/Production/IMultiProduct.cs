namespace Gartatec.Production
{
    using System.Collections.Generic;

    /// <summary>
    /// A base product taken several times (answered by MultiProduct).
    /// </summary>
    public interface IMultiProduct : IProduct, IProductCombo
    {
        IProduct BaseProduct { get; }
        int Times { get; set; }
    }
}
