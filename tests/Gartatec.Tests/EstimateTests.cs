/*
 * Tests for the estimate code: each builds a one-room plan in memory, assigns a tile or roll
 * product to the room's floor, runs the estimate and checks the numbers. The same estimates also
 * feed a worksheet import, a save-and-load round trip and a printed cut-sheet layout. Other tests
 * cover product cloning, default widths and product categories. The shared helpers depend on a
 * call order: Estimate opens a command, adds a layer and room, assigns through Assign, commits,
 * and only then estimates. Tile and Roll build the products. FepShape.Settings and
 * Measure.CurrentSystem are static, so values the tests write there are process-wide.
 */
using System.Linq;
using System.Xml;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;

namespace Gartatec.Tests
{
    public class EstimateTests
    {
        public EstimateTests()
        {
            // xUnit builds a new instance for every test, so this runs before each one, ahead of
            // any use of Shape.Factory or the product factory.
            FepShape.Initialize();
        }

        // A plan with one w x h mm room, the product assigned to its floor, then estimated.
        static IEstimateResult Estimate(double w, double h, IProduct product, out IPlanRegion region, out IFepModel plan)
        {
            var model = new FepModel();
            plan = model;
            // Plan edits are made inside a started command and committed before the block disposes
            // it; the estimate runs only after the commit.
            using (model.CommandMgr.Start("", false))
            {
                var layer = Shape.Factory.CreateLayer("Level 1", new Size2d(20000, 20000));
                model.Layers.Add(layer);
                var room = Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(0, h, w, 0)), false);
                layer.Rooms.Add(room);
                region = Assign(model, room, product);
                model.CommandMgr.Commit(false);
            }
            model.Estimate();
            // Single throws unless the plan has exactly one estimate area holding exactly one
            // result whose product has the given FepID.
            return model.EstimateAreas.Single().EstimateResults.Single(r => r.Product.FepID == product.FepID);
        }

        // The product assigned to the room's floor, in the command open; gives the floor's region.
        internal static IPlanRegion Assign(IFepModel model, IRoom room, IProduct product)
        {
            // Single throws unless the floor has exactly one plan region.
            var region = ((IFepFloor)room.Floor).PlanRegions.Single();
            // Tile products go through GetTilePatternForAssignment and all others through
            // GetProductForAssignment; the region takes the returned product, not the argument.
            IProduct assigned = product is ITileProduct tile
                ? model.GetTilePatternForAssignment(tile, null, 0, true, true)
                : model.GetProductForAssignment(product, null);
            // The test fails here if the region refuses the assignment.
            Assert.True(region.AreaAssignment.Assign(assigned, false));
            return region;
        }

        // A 300 x 300 mm tile with a 10 % waste addon.
        internal static ITileProduct Tile()
        {
            var tile = (ITileProduct)ProductFactory.Instance.CreateProduct(ProductType.Tile);
            tile.FepID = "T1";
            tile.PreWidth = new PrecisionDouble(300, 0);
            tile.PreLength = new PrecisionDouble(300, 0);
            tile.PreWasteAddon = new PrecisionDouble(0.1, 2);
            return tile;
        }

        [Fact]
        public void TileCountIncludesTheWasteAddon()
        {
            var result = (ITileEstimateResult)Estimate(4000, 3000, Tile(), out _, out _);

            // 12 m² of floor plus 10 % waste is 13.2 m²; 13.2 m² / 0.09 m² = 146.7, so 147 tiles.
            Assert.Equal(12e6, result.OriginalQuantity, 3);
            // Usage is the floor area with the 10 % addon: 12e6 mm² × 1.1 = 13.2e6 mm².
            Assert.Equal(13.2e6, result.Usage, 3);
            Assert.Equal(147, result.TilePieceCount);
        }

        [Fact]
        public void TilesSoldByTheBoxRoundUpToWholeBoxes()
        {
            var tile = Tile();
            tile.Unit = ProductUnit.SquareMeter;
            tile.SellByBox = true;
            // A box holds 1.5 of the square-metre unit set above.
            tile.PreBoxUnitAmount = new PrecisionDouble(1.5, 1);

            var result = (ITileEstimateResult)Estimate(4000, 3000, tile, out _, out _);

            // 13.2 m² is 8.8 boxes of 1.5 m², so 9 boxes: 13.5 m², 13.5 / 0.09 = 150 tiles.
            Assert.Equal(13.5e6, result.BoxedUsage, 3);
            Assert.Equal(150, result.TilePieceCount);
        }

        [Fact]
        public void WorksheetLineTakesTheEstimatedQuantityAndPrice()
        {
            var tile = Tile();
            tile.Unit = ProductUnit.SquareMeter;
            tile.PreSalesPrice = new PrecisionDouble(20, 2);
            Estimate(4000, 3000, tile, out _, out var model);

            var sheet = new FepWorkSheet();
            using (sheet.CommandMgr.Start("", false))
            {
                // The worksheet takes its lines from the model estimated above.
                sheet.ImportEstimation(model, true);
                sheet.CommandMgr.Commit(false);
            }

            // One line: 13.2 m² (the usage with waste) at 20 a square metre is 264.
            var item = (IFepWorkItem)sheet.Items.Single();
            Assert.Equal("T1", item.ItemName);
            // Qty is in square metres while Usage is in mm²: 13.2e6 mm² shows up as 13.2.
            Assert.Equal(13.2, item.Qty.Value, 6);
            Assert.Equal(264, item.SalesAmount.Value, 6);
        }

        [Fact]
        public void RollLengthCoversTheRoomWithTheStripLeftFilledByTSeamedPieces()
        {
            var roll = Roll();
            // This static setting stays in force for every later estimate in the process.
            FepShape.Settings.CarpetLayoutSetting.PreCutMargin = new PrecisionDouble(100, 0);

            var result = (IRollEstimateResult)Estimate(6000, 5000, roll, out var region, out _);

            // 5 m across a 4 m roll takes a 4 m wide cut 6 m long plus the 100 mm cut margin; the
            // 1 m strip left is filled with three 2 m pieces (two T seams, the default most),
            // cut side by side from 2.1 m of roll: 8.2 m of roll, one 6 m seam and two of 1 m.
            Assert.Equal(ResultError.None, result.Error);
            // One 4 m wide main cut plus the three fill pieces.
            Assert.Equal(4, region.Cuts.Count());
            // 6000 + 1000 + 1000 mm of seams.
            Assert.Equal(8000, result.SeamLength, 3);
            Assert.Equal(8200, result.UsedLinearLength, 3);
            // Usage is the used length times the 4000 mm roll width.
            Assert.Equal(8200 * 4000, result.Usage, 3);
        }

        [Fact]
        public void ALaterSavedResultOfTheSameRollTakesTheFirstOnesRollAllocation()
        {
            var result = (IRollEstimateResult)Estimate(6000, 5000, Roll(), out _, out var model);
            // The allocation is set on the first result before saving, so the saved data carries
            // it.
            result.LayoutOptions.RollLengthOption = RollLengthOption.RollAllocation;
            result.LayoutOptions.AllocationInfo.Datas.Add(new RollAllocationData("A", new PrecisionDouble(30000, 0), 2));
            var doc = new XmlDocument();
            XmlableFactory.CreateXmlFormatter().Serialize(doc, model);

            // Saved data with a second result for the roll, one without rolls or allocation.
            var first = (XmlElement)doc.SelectSingleNode("//productUsage/RollResult");
            var second = (XmlElement)first.CloneNode(true);
            second.RemoveChild(second["rolls"]);
            var layout = (XmlElement)second.SelectSingleNode("layoutSetting/LayoutSetting");
            layout.RemoveAttribute("lengthOption");
            layout.RemoveChild(layout["allocationInfo"]);
            // Both results now sit under the same parent, the stripped one after the first.
            first.ParentNode.AppendChild(second);

            var loaded = new FepModel();
            using (loaded.CommandMgr.Start("", false))
            {
                // Loading is done inside a command, like the plan edits in Estimate.
                XmlableFactory.CreateXmlFormatter().Deserialize(doc, loaded);
                loaded.CommandMgr.Commit(false);
            }
            // Single requires the two saved results to load as one result for the roll, and its
            // options must still hold the first one's allocation.
            var options = ((IRollEstimateResult)loaded.EstimateAreas.Single().EstimateResults.Single()).LayoutOptions;
            Assert.Equal(RollLengthOption.RollAllocation, options.RollLengthOption);
            Assert.Equal("A", options.AllocationInfo.Datas.Single().DyeLotNum);
        }

        [Fact]
        public void AnAreaAddOnProductClonesAsAnAddOnProduct()
        {
            var doc = new XmlDocument();
            XmlableFactory.CreateXmlFormatter().Serialize(doc, ProductFactory.Instance.CreateProduct(ProductType.AreaSurface));
            // Renaming the element's opening and closing tags makes the formatter build the add-on
            // type from the same saved data.
            doc.LoadXml(doc.OuterXml.Replace("AreaProduct ", "AreaAddOnProduct ").Replace("/AreaProduct>", "/AreaAddOnProduct>"));
            var addOn = (IProduct)XmlableFactory.CreateXmlFormatter().Deserialize(doc);

            Assert.Equal("AreaAddOnProduct", addOn.GetType().Name);
            // Clone must keep the runtime type, not fall back to the base area product.
            Assert.Equal(addOn.GetType(), addOn.Clone().GetType());
        }

        [Fact]
        public void ANewLinearProductIsFourInchesWideInImperialAndTenCentimetresInMetric()
        {
            // The current system is read when the product is created, so each product keeps the
            // default width of the system set just before it; 4 in is 4 × 25.4 = 101.6 mm.
            Measure.CurrentSystem = MeasureSystem.Imperial;
            var imperial = (ILinearProduct)ProductFactory.Instance.CreateProduct(ProductType.LinearRegular);
            Measure.CurrentSystem = MeasureSystem.Metric;
            var metric = (ILinearProduct)ProductFactory.Instance.CreateProduct(ProductType.LinearRegular);

            Assert.Equal(4 * 25.4, imperial.Width, 6);
            Assert.Equal(100, metric.Width, 6);
        }

        [Fact]
        public void TheTypesOfACategoryLeaveOutTheOlderTypes()
        {
            // The sequence is compared in order, so both the types and their order are checked.
            Assert.Equal(new[] { ProductType.Transition, ProductType.Bullnose, ProductType.Trim, ProductType.WallBase, ProductType.LinearRegular },
                ProductTypeExt.GetTypes(ProductCategory.Linear));
        }

        [Fact]
        public void NoCutOnTheCutSheetRunsPastTheEndOfItsRow()
        {
            // A 45 m long room on a 200 m roll: twelve cuts, drawn so small that their labels set the columns' widths.
            var roll = Roll();
            roll.PreLength = new PrecisionDouble(200000, 0);
            FepShape.Settings.CarpetLayoutSetting.PreCutMargin = new PrecisionDouble(100, 0);
            var xml = new System.Xml.XmlDocument();
            // One page holding one cut sheet; Children[0].Children[0] below is that cut sheet.
            xml.LoadXml("<PrintDocument _xid=\"id0\"><PrintPage><PrintCutSheet /></PrintPage></PrintDocument>");
            var doc = Gartatec.Print.PrintDocument.Load(xml);
            doc.Children[0].Children[0].DataContext = Estimate(6000, 45000, roll, out _, out _);
            // A zoom of 0.1 draws the cuts small enough that their labels, not the cuts, set the
            // column widths.
            doc.Layout(new Gartatec.Fep.FepPrint.FepPrintSetting { CutSheetZoom = 0.1 }, new Gartatec.Fep.Reports.PrintViewDroid());
            // Every child of every page is checked as a row, and each of its cuts must end at or
            // before the row's right edge.
            foreach (var row in doc.Children.SelectMany(page => page.Children))
                Assert.All(row.Children, cut => Assert.True(cut.BoundingRect.Right <= row.BoundingRect.Right));
        }

        // A 4 m wide roll, 50 m long.
        internal static IRollProduct Roll()
        {
            var roll = (IRollProduct)ProductFactory.Instance.CreateProduct(ProductType.CarpetRoll);
            roll.FepID = "R1";
            roll.PreWidth = new PrecisionDouble(4000, 0);
            roll.PreLength = new PrecisionDouble(50000, 0);
            return roll;
        }
    }
}
