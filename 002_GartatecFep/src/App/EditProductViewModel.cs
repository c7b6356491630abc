using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class EditProductViewModel : BaseEditProductViewModel
    {
        protected override IProduct CreateDefaultProduct()
        {
            // New products always start from the Tile system product type.
            var productTypeExt = ProductDatabase.GetSystemTypeExt(ProductType.Tile);
            return ProductFactory.Instance.CreateProduct(productTypeExt);
        }
    }
}
