namespace Gartatec.Production
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A set of products with their folders and folder order (answered by ProductDatabase and the plan model).
    /// </summary>
    public interface IProductCollection
    {
        IList<IProduct> Products { get; }
        bool AddProduct(IProduct prod);
        bool RemoveProduct(IProduct prod, bool removeAsAddon);
        IProduct GetProduct(string fepId);
        void SortProducts();
        string GetUniqueId(string newId);
        IList<string> PredefinedPaths { get; }
        bool AddPredefinedPath(string path);
        bool RemovePredefinedPath(string path);
        void RenamePath(string oldPath, string newPathValue);
        event EventHandler ProductCollectionChanged;
        void OnProductCollectionChanged();
        IDisposable DeferCollectionChanged();
        bool IsChildAddon(IProduct prod);
        bool ModifyProduct(IProduct product, IProduct newValue);
        int GetOrder(string path);
    }
}
