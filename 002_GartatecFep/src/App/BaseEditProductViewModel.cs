/*
 * Holds the product being created or edited and commits it to the current product database.
 * InitWorkingProduct must run first: it decides create or edit mode and sets up the working copy
 * that the dialog edits. After that, AddProduct (create) or SaveProduct (edit) commits it and
 * saves the database through the app-wide ProductDatabaseManager.
 */
using AndroidX.Lifecycle;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Utilities;
using System.Linq;

namespace Gartatec.Fep.App
{
    public abstract class BaseEditProductViewModel : ViewModel
    {
        protected abstract IProduct CreateDefaultProduct();

        public IProduct Product { get; private set; }
        public IProduct WorkingProduct { get; set; }
        public string ProductPath { get; private set; }
        public bool IsCreate { get; set; }
        public ProductDatabaseManager ProductDatabaseManager => AppContext.Default.ProductDatabaseManager;
        public FavoriteProductManager FavoriteProductManager => AppContext.Default.FavoriteProductManager;

        /// <summary>
        /// In create mode Product and WorkingProduct are one object. In edit mode WorkingProduct is
        /// a clone, so Product keeps the original values that SaveProduct compares against and
        /// passes to ModifyProduct. A non-empty productPath goes onto WorkingProduct, which in
        /// create mode is also Product.
        /// </summary>
        public void InitWorkingProduct(IProduct product = null, string productPath = null)
        {
            Product = product;
            if (product == null)
            {
                IsCreate = true;
                Product = CreateDefaultProduct();
                WorkingProduct = Product;
            }
            else
            {
                IsCreate = false;
                Product = product;
                WorkingProduct = product.Clone();
            }
            if (!string.IsNullOrEmpty(productPath))
                WorkingProduct.ProductPath = productPath;
        }

        public bool AddProduct()
        {
            var productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            // The database is saved only when the add is accepted; a rejected add returns false
            // and saves nothing.
            if (productDatabase.AddProduct(WorkingProduct))
            {
                ProductDatabaseManager.Save(productDatabase);
                return true;
            }
            return false;
        }

        public bool SaveProduct()
        {
            // RemoveInvalidTextruePath runs on both products first, so invalid paths play no part
            // in the comparison below.
            Product.RemoveInvalidTextruePath();
            WorkingProduct.RemoveInvalidTextruePath();
            // 沒有變更
            if (Product.IsSameWith(WorkingProduct))
                return true;
            // 唯讀
            if (ProductDatabaseManager.IsCurrentProductDatabaseReadonly())
                return false;

            var productDatabase = ProductDatabaseManager.CurrentProductDatabase;
            // A favorite that points at the old FepID in the selected catalog is repointed to the
            // new FepID, so it keeps following a product whose ID was edited.
            var favoriteProduct = FavoriteProductManager.FavoriteProducts.FirstOrDefault(pi =>
                pi.ProductId == Product.FepID && pi.CatalogId == ProductDatabaseManager.SelectedCatalog);
            if (favoriteProduct != null)
                favoriteProduct.ProductId = WorkingProduct.FepID;
            productDatabase.ModifyProduct(Product, WorkingProduct);
            ProductDatabaseManager.Save(productDatabase);
            return true;
        }
    }
}
