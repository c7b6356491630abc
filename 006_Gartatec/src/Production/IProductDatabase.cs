namespace Gartatec.Production
{
    using System;
    using System.Collections.Generic;
    using Gartatec.Xmlable;

    /// <summary>
    /// A product catalogue kept in a zip folder (answered by ProductDatabase).
    /// </summary>
    public interface IProductDatabase : IProductCollection, IXmlZipable
    {
        IProduct DefaultGrout { get; set; }
        bool UpdateSysTilePatternTemplates(string path, IProductDatabase tpPDB);
    }
}
