using System.IO;
using System.Linq;
using Gartatec.Fep.App;
using Xunit;

namespace Gartatec.Tests
{
    // The screens and services written from their callers (002 App, Reports).
    public class ScreensTests
    {
        [Fact]
        public void FavouritesAreKeptPerCatalogAndReadBackByTheNextSession()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "data.db2");
            var manager = new FavoriteProductManager();
            manager.Connect(path);
            manager.Load("tiles");
            int deleted = -1;
            manager.Deleted += (s, e) => deleted = e.Index;
            manager.Add(new FavoriteProductInfo { CatalogId = "tiles", ProductId = "A" });
            manager.Add(new FavoriteProductInfo { CatalogId = "tiles", ProductId = "B" });
            manager.Add(new FavoriteProductInfo { CatalogId = "carpets", ProductId = "C" });
            manager.Remove("A", "tiles");
            Assert.Equal(0, deleted);

            var next = new FavoriteProductManager();
            next.Connect(path);
            next.Load("tiles");
            Assert.Equal(new[] { "B" }, next.FavoriteProducts.Select(p => p.ProductId));
            next.Load("carpets");
            Assert.Equal(new[] { "C" }, next.FavoriteProducts.Select(p => p.ProductId));
        }
    }
}
