using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class EditAddonProductViewModel : BaseEditProductViewModel
    {
        protected override IProduct CreateDefaultProduct()
        {
            // Add-ons start from the system Count type and are flagged IsAddon, so they are kept
            // apart from ordinary products.
            ProductTypeExt productTypeExt = ProductDatabase.GetSystemTypeExt(ProductType.Count);
            IProduct product = ProductFactory.Instance.CreateProduct(productTypeExt);
            product.IsAddon = true;
            return product;
        }
    }
}
