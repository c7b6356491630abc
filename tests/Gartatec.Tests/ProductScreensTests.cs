using System.Linq;
using Gartatec.Fep.App.Products.Tree;
using Gartatec.Production;
using Xunit;

namespace Gartatec.Tests
{
    // The products and estimating screens of 002 (catalogue tree, assignment and worksheet lists).
    public class ProductScreensTests
    {
        static IProduct Product(IProductDatabase db, ProductType type, string id, string path)
        {
            var product = ProductFactory.Instance.CreateProduct(type);
            product.FepID = id;
            product.ProductPath = path;
            Assert.True(db.AddProduct(product));
            return product;
        }

        [Fact]
        public void AFolderTreeNestsProductsUnderTheirPathsAndListsOnlyCountAddons()
        {
            var db = ProductFactory.Instance.CreateProductDatabase();
            db.AddPredefinedPath("Floor\\Tile");
            var tile = Product(db, ProductType.Tile, "T1", "Floor\\Tile");
            Product(db, ProductType.Count, "C1", "Floor").IsAddon = true;
            Product(db, ProductType.Grout, "G1", "Floor");

            var root = db.GetProductTree("Floor");

            var folder = root.Children.Single(n => n.IsFolder);
            Assert.Equal("Tile", folder.Title);
            Assert.Same(tile, folder.Children.Single().Product);
            Assert.Equal(new[] { "C1" }, root.Children.Where(n => n.IsProduct).Select(n => n.Product.FepID));
        }
    }
}
