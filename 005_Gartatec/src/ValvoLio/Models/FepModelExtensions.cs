/*
 * Extension helpers on the project model. AddProductToProject adds a clone of a product to the
 * project, and whether it adds, renames or skips the clone depends on what already holds its
 * FepID. GetDefaultLayerName picks a layer name against the names already in use.
 */
using System.Linq;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.FepModel;
using Gartatec.Utilities;

namespace Gartatec.ValvoLio.Models
{
    public static class FepModelExtensions
    {
        public static bool AddProductToProject(this IFepModel model, IProduct product)
        {
            // The clone, with its ProductPath cleared, is what gets added; the caller's object
            // itself is never handed to the model.
            var clonedProduct = product.Clone();
            clonedProduct.ProductPath = string.Empty;
            // All model changes happen inside the scope from DeferCollectionChanged, which the
            // using block disposes on every return path, the early false returns included.
            using (model.DeferCollectionChanged())
            {
                var productInProject = model.GetProduct(clonedProduct.FepID);
                if (productInProject == null)
                {
                    if (!model.AddProduct(clonedProduct))
                        return false;
                    if (!model.KeepProduct(clonedProduct, true, true))
                        return false;
                }
                else if (!productInProject.IsSameWith(clonedProduct, ProdCompareType.Model))
                {
                    // Same FepID but a different model: the clone gets a fresh id from GetUniqueId
                    // and is added without the KeepProduct call made above. An identical product
                    // adds nothing and still returns true.
                    clonedProduct.FepID = model.GetUniqueId(clonedProduct.FepID);
                    if (!model.AddProduct(clonedProduct))
                        return false;
                }
            }
            return true;
        }

        public static string GetDefaultLayerName(this IFepModel model, string defaultName)
        {
            var layerNames = model.Layers.Select(l => l.Name);
            return StringExtension.AllocateName(defaultName, layerNames);
        }



    }

}
