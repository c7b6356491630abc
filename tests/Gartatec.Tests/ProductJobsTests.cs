using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Gartatec.GeometryLib;
using Xunit;

namespace Gartatec.Tests
{
    // The products and estimating jobs from the start, as a new user runs them: the host program in a process
    // of its own, driven by its commands, on a phone (or a tablet) with the guest's sample catalogue.
    [Collection("Android host")]
    public class ProductJobsTests
    {
        /// <summary>Runs the host on a new data folder: the device type, a project named Kitchen opened in the
        /// editor, then the commands; gives the data folder and what the host printed.</summary>
        static (string Data, string Output) Run(string commands, bool tablet = false)
        {
            var data = Directory.CreateTempSubdirectory("gartatec-prodjobs-").FullName;
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            run.StandardInput.Write((tablet ? "item android:list 0\n" : "") + "tap button1\ntap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\n"
                + commands + "\nquit\n");
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd().Replace("\r", "");
            run.WaitForExit();
            Assert.DoesNotContain("\nerror: ", "\n" + output);
            return (data, output);
        }

        /// <summary>A room dragged from corner to corner on the phone's editor (pixels of the drawing view).</summary>
        static string Room(int x0, int y0, int x1, int y1) => "tap addImageView\nitem recyclerView 3\n"
            + $"touch tool_view down {x0} {y0}\ntouch tool_view move {x0 + 40} {y0 + 40}\ntouch tool_view move {x1} {y1}\n"
            + $"touch tool_view up {x1} {y1}\ntap positive_button\nback\n";

        /// <summary>A tap on the drawing: on a room it shows the room's actions.</summary>
        static string Tap(int x, int y) => $"touch tool_view down {x} {y}\ntouch tool_view up {x} {y}\n";

        /// <summary>The screens printed, each from its activity line on.</summary>
        static string[] Screens(string output) => output.Split("\nactivity ").Skip(1).ToArray();

        [Fact]
        public void TheCatalogueTakesANamedProductEditsDuplicatesAndKeepsAFavouriteAndATreeOfFolders()
        {
            var (data, output) = Run("tap productButton\nmenu action_product_catalogs\n"
                // A product without a name is refused; then Oak Tile, its price, a copy and a favourite.
                + "tap addButton\ntap positive_button\nscreen\ntap button1\ntap negative_button\n"
                + "tap addButton\ntap Product relative\ntype EditText Oak Tile\ntap button1\ntap positive_button\n"
                + "type searchView Oak\ntap menu_image_view\nmenu menu_edit\ntap Product sales price\ntype EditText 2.5\ntap button1\ntap positive_button\n"
                + "tap menu_image_view\nmenu menu_duplicate\ntap menu_image_view#0\nmenu menu_add_to_fev\nscreen\ntype searchView\n"
                // As a tree: a folder, one inside it opened on its own screen, a product put there.
                + "menu menu_fav\nitem android:list 1\ntap button1\ntap addButton\nitem RecyclerView 1\ntype EditText Bathroom\ntap button1\n"
                + "tap menuImageView#0\nmenu item_add_folder\ntype EditText Walls\ntap button1\ntap Bathroom\nscreen\nitem recyclerView 1\n"
                + "tap product_tree_button_add\nitem RecyclerView 0\ntap Product relative\ntype EditText Border\ntap button1\ntap positive_button\nscreen");
            var screens = Screens(output);

            Assert.Contains("TextView message \"Error param required Product relative\"", screens[0]);
            Assert.Contains("catalogTextview \"Imperial\"", screens[1]);
            Assert.Contains("title_text_view \"1'0.0\"×1'0.0\" Oak Tile\"\n          TextView detail_text_view \"¤2.50    SF\"", screens[1]);
            Assert.Contains("\" Oak Tile Copy\"", screens[1]);
            Assert.Equal("\tOak Tile", File.ReadAllText(Path.Combine(data, "files", "valvolio.corp", "data.db2")).Trim().Substring(32));
            Assert.Contains("titleTextView \"Bathroom\"\n          ImageView menuImageView\n        [1]\n          TextView titleTextView \"Walls\"", screens[2]);
            Assert.StartsWith("Gartatec.Fep.App.ProductTreeActivity \"Walls\"", screens[3]);
            Assert.Contains("titleTextView \"1'0.0\"×1'0.0\" Border\"", screens[3]);
        }

        [Fact]
        public void AFolderRenamedInTheCatalogueTreeKeepsItsProductAndLeavesTheFolderWhoseNameItBegins()
        {
            // As a tree: Bathroom and Bath, a product in each; Bath renamed Tiles, then the catalogue opened again.
            static string Folder(string name, string product) => $"tap addButton\nitem RecyclerView 1\ntype EditText {name}\ntap button1\n"
                + $"tap menuImageView#0\nmenu item_add_product\ntap Product relative\ntype EditText {product}\ntap button1\ntap positive_button\n";
            var screens = Screens(Run("tap productButton\nmenu action_product_catalogs\nmenu menu_fav\nitem android:list 1\ntap button1\n"
                + Folder("Bathroom", "Grey") + Folder("Bath", "Border") + "tap menuImageView#0\nmenu item_rename_folder\ntype EditText Tiles\n"
                + "tap button1\nback\ntap productButton\nmenu action_product_catalogs\nscreen").Output);

            Assert.Contains("titleTextView \"Bathroom\"\n          ImageView menuImageView\n        [1]\n          ImageView imageView\n"
                + "          TextView titleTextView \"1'0.0\"×1'0.0\" Grey\"", screens[0]);
            Assert.Contains("titleTextView \"Tiles\"\n          ImageView menuImageView\n        [3]\n          ImageView imageView\n"
                + "          TextView titleTextView \"1'0.0\"×1'0.0\" Border\"", screens[0]);
        }

        [Fact]
        public void AProductDeletedFromTheTabletsCatalogueTreeIsGoneFromTheSavedCatalogue()
        {
            var (data, output) = Run("check products on\ncheck all_product_button on\ntap product_view_switch\nmenu action_show_folder\n"
                + "tap menuImageView#2\nmenu action_delete\ntap button1\nscreen", tablet: true);

            Assert.DoesNotContain("Sample Tile", Screens(output).Last());
            var file = Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp", "Profiles", "Product Database")).Single();
            using var zip = System.IO.Compression.ZipFile.OpenRead(file);
            var saved = new StreamReader(zip.GetEntry("_serialized_content.xml").Open()).ReadToEnd();
            Assert.Contains("Sample Carpet", saved);
            Assert.DoesNotContain("Sample Tile", saved);
        }

        [Fact]
        public void AProductNamedWithAnEmojiKeepsItInTheSavedCatalogue()
        {
            // A character beyond U+FFFF is two UTF-16 halves, each no XML character alone; together they are one.
            var (data, _) = Run("tap productButton\nmenu action_product_catalogs\n"
                + "tap addButton\ntap Product relative\ntype EditText Oak 🌳 Tile\ntap button1\ntap positive_button\nback");

            var file = Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp", "Profiles", "Product Database")).Single();
            using var zip = System.IO.Compression.ZipFile.OpenRead(file);
            var saved = new StreamReader(zip.GetEntry("_serialized_content.xml").Open()).ReadToEnd();
            Assert.Contains("\"Oak 🌳 Tile\"", saved);
        }

        // The room's actions, its products: a floor product found by searching the picker, a wall product.
        const string FloorAndWall = "tap button_Products\ntap add_action_button\nitem RecyclerView 0\ntype action_search Tile\nitem RecyclerView 0\n"
            + "tap add_action_button\nitem RecyclerView 1\nitem RecyclerView 0\n";

        [Fact]
        public void ARoomTakesAFloorProductFoundBySearchAndAWallProductAndLosesTheOneDeleted()
        {
            var screens = Screens(Run(Room(100, 100, 340, 240) + Tap(220, 170) + FloorAndWall
                + "screen\ntap menu_image_view#1\nmenu action_delete\ntap button1\nscreen").Output);

            Assert.StartsWith("Gartatec.Fep.App.AssignShapeActivity \"Default room name\"", screens[0]);
            Assert.Contains("recyclerView 2 items", screens[0]);
            Assert.Contains("title_text_view \"Tiling-Sample Tile\"", screens[0]);
            Assert.Contains("title_text_view \"13'1\" Sample Carpet\"", screens[0]);
            Assert.Contains("recyclerView 1 items", screens[1]);
            Assert.DoesNotContain("Sample Carpet", screens[1]);
        }

        /// <summary>On the tablet, a product dragged from a side bar list (over the canvas's left side) onto the room:
        /// sideways, so the list lets the drag go, then right of the side bar over the room.</summary>
        static string Drag(string list) => string.Concat(new[] { "down 100 72", "move 140 72", "move 900 400", "up 900 400" }
            .Select(step => $"touch {list} {step}\n"));

        /// <summary>A room dragged on the tablet's canvas, its right part clear of the side bar (which the tool hides).</summary>
        const string TabletRoom = "tap menu_tools\nitem recyclerView 3\ntouch toolview down 660 300\ntouch toolview move 700 340\n"
            + "touch toolview move 1060 600\ntouch toolview up 1060 600\ntap positive_button\nback\n";

        [Fact]
        public void OnTheTabletAnAddonAndARollDraggedOntoARoomAreAssignedAndTheAddonIsEditedAndCountedAtTheCorners()
        {
            var screens = Screens(Run(TabletRoom
                // A grout add-on sold by the box would show its coverage chart, a licence function the guest has not.
                + "check products on\ncheck add_on_group_button on\ntap add_new_product_button\ntap Product item name type\nitem list 0\n"
                + "tap button1\ncheck Product item name only sell by box Product box name on\nscreen\ntap negative_button\n"
                // An add-on, Glue, counted twice in the room, then its price edited there.
                + "check products on\ncheck add_on_group_button on\ntap add_new_product_button\ntap Product item name product name\n"
                + "type EditText Glue\ntap button1\ntap positive_button\n" + Drag("recyclerview")
                + "tap add_button\ntap button1\ncheck assignment on\ntap menu_image_view#0\nmenu edit\ntap Product item name price\n"
                + "type EditText 4.5\ntap button1\nmenu action_done\nscreen\n"
                // The carpet dragged onto the room, then Glue made its add-on there, at each corner (the catalogue's
                // carpet with the catalogue's Glue, unlike the project's Glue at its new price, would be refused).
                + "check products on\ncheck all_product_button on\n" + Drag("recycler_view") + "check assignment on\ntap menu_image_view#1\n"
                + "menu edit\ntap Product addon\nmenu menu_add\nitem RecyclerView 0\nscreen\nmenu action_done\nscreen\nback\nmenu action_done\nscreen",
                tablet: true).Output);

            Assert.Contains("title \"Product item name box unit amount Product box name\"", screens[0]);
            Assert.DoesNotContain("Product item name grout coverage", screens[0]);
            Assert.Contains("title_text_view \"Glue\"\n              TextView detail_text_view \"¤4.50    2.0\"", screens[1]);
            Assert.StartsWith("Gartatec.Fep.App.Products.AddOnInfoActivity", screens[2]);
            Assert.Contains("TextView \"Product add on method all corner cnt\"", screens[2]);
            Assert.Contains("title_text_view \"Glue  Product add on method all corner cnt\"", screens[3]);
            // 2 in the room and 4 at the carpet's corners.
            Assert.Contains("title_text_view \"Glue\"\n              TextView detail_text_view \"¤4.50    6.0\"", screens[4]);
            Assert.Contains("title_text_view \"13'1\" Sample Carpet  (*1)\"", screens[4]);
        }

        [Fact]
        public void ADefaultPatternDraggedOntoTheRoomLaysTheTilePickedForIt()
        {
            // The tablet's patterns list, its second pattern dragged onto the room, the sample tile picked for its unit.
            var output = Run(TabletRoom + "check patterns on\nscreen\n" + string.Concat(new[] { "down 100 300", "move 140 300", "move 900 400",
                "up 900 400" }.Select(step => $"touch DragRecyclerView {step}\n"))
                + "tap tile_unit_view\nitem RecyclerView 0\ntap positive_button\ncheck assignment on\ncheck patternTab on\nscreen\n", tablet: true).Output;

            Assert.Contains("name_text_view \"Brick\"\n          [1]\n            ImageView image_view\n            TextView name_text_view \"Straight\"", output);
            Assert.Contains("tvTitle \"Straight\"", output);
        }

        [Fact]
        public void AProductAddedToTheCatalogIsAssignedToTheRoomFromThereAndReplacedInTheAssignments()
        {
            var output = Run(Room(100, 100, 340, 240) + "tap productButton\nmenu action_product_catalogs\ntap addButton\ntap Product relative\n"
                + "type EditText Oak Plank\ntap button1\ntap positive_button\nitem recyclerView 1\nitem check_list 0\ntap button1\n"
                + "back\ntap productButton\nmenu action_assignment\nscreen\ntap menu_image_view\nmenu replace\nitem recyclerView 0\nscreen\n").Output;

            var screens = output.Split("activity Gartatec.Fep.App.AssignmentActivity");
            Assert.Equal(3, screens.Length);
            Assert.Contains("recycler_view 1 items", screens[1]);
            Assert.Contains("Oak Plank\"", screens[1]);
            Assert.Contains("Sample Carpet\"", screens[2]);
            Assert.DoesNotContain("Oak Plank", screens[2]);
        }

        [Fact]
        public void AnAssignedProductKeepsItsNameWhenAnotherHasItAndTakesANewPrice()
        {
            var output = Run(Room(100, 100, 340, 240) + Tap(220, 170) + FloorAndWall + "back\ntap productButton\nmenu action_assignment\n"
                + "tap menu_image_view#0\nmenu edit\ntap Product relative\ntype EditText Sample Tile\ntap button1\ntap button2\n"
                + "tap Product sales price\ntype EditText 3\ntap button1\nmenu action_done\nscreen").Output;

            Assert.Contains("toast: Error already exists Product relative", output);
            var list = Screens(output).Last();
            Assert.StartsWith("Gartatec.Fep.App.AssignmentActivity", list);
            Assert.Contains("title_text_view \"13'1\" Sample Carpet\"\n          TextView detail_text_view \"¤3.00 ", list);
        }

        [Fact]
        public void AWiderGroutLaysFewerTiles()
        {
            var screens = Screens(Run(Room(100, 100, 340, 240) + Tap(220, 170) + "tap button_Products\ntap add_action_button\nitem RecyclerView 0\n"
                + "item RecyclerView 1\nback\ntap productButton\nmenu action_assignment\nscreen\nitem view_pager 2\ntap ivMenu\nmenu action_edit\n"
                + "tap Grout width\ntype EditText 1/8\"\ntap button1\ntap positive_button\nscreen\nitem view_pager 0\nscreen").Output);

            Assert.Contains("Sample Tile\"\n          TextView detail_text_view \"¤0.00    1.7147M² (43PCs)\"", screens[0]);
            Assert.Contains("tvGroutWidth \"0-1/8\" Grout width\"", screens[1]);
            Assert.Contains("Sample Tile\"\n          TextView detail_text_view \"¤0.00    1.6615M² (42PCs)\"", screens[2]);
        }

        [Fact]
        public void RollsOptimizedTogetherAreLaidTheOtherWayAndTakeMoreRoll()
        {
            // Two rooms, a new roll (Berber) in one and the sample carpet in the other.
            var screens = Screens(Run(Room(100, 100, 340, 240) + Room(500, 100, 740, 240)
                + "tap productButton\nmenu action_product_catalogs\ntap addButton\ntap Product relative\ntype EditText Berber\ntap button1\n"
                + "tap Product type\nitem android:list 0\ntap button1\ntap positive_button\nback\n"
                + Tap(220, 170) + "tap button_Products\ntap add_action_button\nitem RecyclerView 0\nitem RecyclerView 0\nback\n"
                + Tap(620, 170) + "tap button_Products\ntap add_action_button\nitem RecyclerView 0\nitem RecyclerView 1\nback\n"
                + "tap productButton\nmenu action_assignment\nscreen\nback\ntap estimateButton\nmenu action_optimize\ntap menu_select_all\nscreen\n"
                + "menu menu_optimize\ntap Common direction\nitem android:list 2\ntap button1\nmenu action_done\n"
                + "tap productButton\nmenu action_assignment\nscreen").Output);

            // Each 1.7 m x 1 m room takes three 1 m wide pieces cut side by side from 0.69 m of roll (two T seams, the
            // default most); laid top to bottom, one piece across the room from 1 m of roll.
            Assert.Contains("\" Berber\"\n          TextView detail_text_view \"¤0.00    3SY (27.30SF)\"", screens[0]);
            Assert.Contains("\" Sample Carpet\"\n          TextView detail_text_view \"¤0.00    2.7739M²\"", screens[0]);
            Assert.StartsWith("Gartatec.Fep.App.OptimizeActivity \"Optimize\"", screens[1]);
            Assert.Equal(2, screens[1].Split("check_text_view \"Check symbol\"").Length - 1);
            Assert.Contains("\" Berber\"\n          TextView detail_text_view \"¤0.00    4SY (39.45SF)\"", screens[2]);
            Assert.Contains("\" Sample Carpet\"\n          TextView detail_text_view \"¤0.00    4.0085M²\"", screens[2]);
        }

        [Fact]
        public void SeamsDrawnInTheEditorAndOnTheCutSheetSplitTheRollsCuts()
        {
            // A 23' square room carpeted with a 13'1" roll: a cut across the top and one along the bottom.
            var screens = Screens(Run(Room(100, 300, 900, 1100) + Tap(500, 700) + "tap button_Products\ntap add_action_button\nitem RecyclerView 0\n"
                + "item RecyclerView 0\nback\n"
                // A butt seam with two fingers across the top, a T seam dragged across the bottom.
                + "tap estimateButton\nmenu action_b_seam\ntouch tool_view down 300 450 700 450\ntouch tool_view move 300 480 700 480\n"
                + "touch tool_view move 300 520 700 520\ntouch tool_view up 300 520 700 520\nback\n"
                + "tap estimateButton\nmenu action_t_seam\ntouch tool_view down 500 900\ntouch tool_view move 520 900\ntouch tool_view move 560 900\n"
                + "touch tool_view up 560 900\ntap estimateButton\nmenu action_cut_sheet\nmenu menu_cut_list\nscreen\nback\n"
                // A T seam on the cut sheet, across the first cut.
                + "tap menu_extra\nmenu menu_addT_seam\ntouch CutView down 150 230\ntouch CutView move 170 230\ntouch CutView move 200 230\n"
                + "touch CutView up 200 230\nmenu menu_cut_list\nscreen").Output);

            static string Piece(string name, string size) => $"pieceCutTextView \"{name}.Default room name\"\n          TextView cutSizeTextView \"{size}\"";
            Assert.Contains(Piece("A.1", "5'9\" x 23'4\""), screens[0]);
            Assert.Contains(Piece("A.2", "4'9\" x 23'4\""), screens[0]);
            Assert.Contains(Piece("B.1", "13'1\" x 11'7\""), screens[0]);
            Assert.Contains(Piece("C.1", "13'1\" x 12'0\""), screens[0]);
            Assert.Contains(Piece("C.2", "4'9\" x 13'5\""), screens[1]);
            Assert.Contains(Piece("C.3", "4'9\" x 10'2\""), screens[1]);
        }

        [Fact]
        public void TheProjectsRoomAndProductListsTakeProductsFromTheCatalogueAndFromScratch()
        {
            var screens = Screens(Run(Room(100, 100, 340, 240) + Room(500, 100, 740, 240) + Tap(220, 170)
                + "tap button_Products\ntap add_action_button\nitem RecyclerView 0\nitem RecyclerView 0\nback\nback\ntap rl_dashboard\n"
                // The second room gets the laminate from the catalogue.
                + "tap rooms_item\ntap button_menu#1\nmenu add_from_catalog\nitem RecyclerView 2\nmenu action_expand\nscreen\nback\n"
                // Two products picked for the project, one made from scratch (first without a name), the carpet's price edited.
                + "tap product_item\nmenu add_from_catalog\nitem recycler_view 1\nitem recycler_view 2\nmenu action_done\n"
                + "menu add_from_scratch\nmenu action_done\ntap button1\ntap Product relative\ntype EditText Grout Bag\ntap button1\nmenu action_done\n"
                + "tap btn_more#1\nmenu edit_this_product\ntap Product sales price\ntype EditText 12\ntap button1\nmenu action_done\nscreen").Output);

            Assert.StartsWith("Gartatec.Fep.App.DashboardRoomListActivity", screens[0]);
            Assert.Contains("text_title \"Default room name 2\"", screens[0]);
            Assert.Contains("text_product_name \"0'8\" Sample Laminate\"", screens[0]);
            Assert.Contains("text_product_name \"13'1\" Sample Carpet\"", screens[0]);
            var products = screens.Last();
            Assert.StartsWith("Gartatec.Fep.App.DashboardProductListActivity", products);
            Assert.Equal(new[] { "Grout Bag", "Sample Carpet", "Sample Laminate", "Sample Tile" },
                products.Split('\n').Where(l => l.Trim().StartsWith("TextView name ")).Select(l => l.Substring(l.IndexOf('"')).Trim('"')));
            Assert.Contains("name \"Sample Carpet\"\n        TextView qty \"Qty: 2.7739M² 38.2%\"\n        TextView subtitle \"13'1\", ¤12.00, SM\"", products);
        }

        [Fact]
        public void ASplitLineFromEdgeToEdgeDividesARegionInTwo()
        {
            // A seam drawn across a cut runs from one edge to the other: the region is divided, not left whole.
            var rect = new Polygon2d(new Rect2d(0, 0, 1000, 500));
            var divide = new List<IList<Line2dObj>>();
            var line = new List<IList<Line2dObj>> { new List<Line2dObj> { new Line2d(new Point2d(300, 0), new Point2d(300, 500)) } };

            Assert.True(rect.GetSplittedRegion(line, false, out var left, out var right, divide));
            Assert.Equal(500000, System.Math.Abs(left.SignedArea) + System.Math.Abs(right.SignedArea), 3);
            Assert.Equal(150000, System.Math.Min(System.Math.Abs(left.SignedArea), System.Math.Abs(right.SignedArea)), 3);
            Assert.True(rect.GetDivideRegion(new Point2d(300, 200), new Angle(new Vector2d(0, 1)), out _, out _, divide));
        }
    }
}
