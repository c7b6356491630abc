using System.Diagnostics;
using System.IO;
using System.Linq;
using Gartatec.Fep.App.Products.Tree;
using Gartatec.Production;
using Xunit;

namespace Gartatec.Tests
{
    // The products and estimating screens of 002: catalogue, assignment, roll cuts and the dashboard's lists.
    public class ProductScreensTests
    {
        // The host program in a process of its own, given a new project with one room drawn by
        // dragging (on the phone, or on the tablet's canvas), then the commands; gives what it printed.
        static string Run(string commands, bool tablet = false)
        {
            var data = Directory.CreateTempSubdirectory("gartatec-products-").FullName;
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            run.StandardInput.Write((tablet ? "item android:list 0\n" : "") + "tap button1\ntap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\n"
                + (tablet ? "tap menu_tools\nitem recyclerView 3\ntouch toolview down 300 300\ntouch toolview move 340 340\ntouch toolview move 700 600\ntouch toolview up 700 600\n"
                : "tap addImageView\nitem recyclerView 3\ntouch tool_view down 100 100\ntouch tool_view move 140 140\n"
                + "touch tool_view move 250 200\ntouch tool_view move 340 240\ntouch tool_view up 340 240\n") + "tap positive_button\nback\n" + commands + "quit\n");
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.DoesNotContain("error", output);
            return output;
        }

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

        [Fact]
        public void AProductAddedToTheCatalogIsAssignedToTheRoomAndReplacedThere()
        {
            var output = Run("tap productButton\nmenu action_product_catalogs\ntap addButton\ntap Product relative\n"
                + "type EditText Oak Plank\ntap button1\ntap positive_button\nitem recyclerView 1\nitem check_list 0\ntap button1\n"
                + "back\ntap productButton\nmenu action_assignment\nscreen\ntap menu_image_view\nmenu replace\nitem recyclerView 0\nscreen\n");

            var screens = output.Split("activity Gartatec.Fep.App.AssignmentActivity");
            Assert.Equal(3, screens.Length);
            Assert.Contains("recycler_view 1 items", screens[1]);
            Assert.Contains("Oak Plank\"", screens[1]);
            Assert.Contains("Sample Carpet\"", screens[2]);
            Assert.DoesNotContain("Oak Plank", screens[2]);
        }

        [Fact]
        public void ARollOnTheRoomIsCutIntoTheCutListAndCountedOnTheDashboard()
        {
            var output = Run("tap productButton\nmenu action_product_catalogs\nitem recyclerView 0\nitem check_list 0\ntap button1\nback\n"
                + "tap estimateButton\nmenu action_optimize\nmenu action_done\ntap estimateButton\nmenu action_cut_sheet\nmenu menu_cut_list\nscreen\n"
                + "back\nback\nback\ntap rl_dashboard\ntap product_item\nscreen\n");

            Assert.Contains("pieceCutTextView \"A.1.Default room name\"", output);
            Assert.Contains("activity Gartatec.Fep.App.DashboardProductListActivity", output);
            Assert.Contains("name \"Sample Carpet\"", output);
        }

        [Fact]
        public void ADefaultPatternDraggedOntoTheRoomLaysTheTilePickedForIt()
        {
            // The tablet's patterns list, its second pattern dragged onto the room, the sample tile picked for its unit.
            var output = Run("check patterns on\nscreen\n" + string.Concat(new[] { "down 100 300", "move 140 300", "move 400 -800",
                "move 500 -850", "up 500 -850" }.Select(step => $"touch DragRecyclerView {step}\n"))
                + "tap tile_unit_view\nitem RecyclerView 0\ntap positive_button\ncheck assignment on\ncheck patternTab on\nscreen\n", tablet: true);

            Assert.Contains("name_text_view \"Brick\"\n          [1]\n            ImageView image_view\n            TextView name_text_view \"Straight\"", output);
            Assert.Contains("tvTitle \"Straight\"", output);
        }
    }
}
