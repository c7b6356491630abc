using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Gartatec.Fep.App;
using Gartatec.Fep.Tangos;
using Gartatec.Fep.Tangos.utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.Fep.Reports;
using Gartatec.M2CloudClient;
using Gartatec.Production;
using Xunit;

namespace Gartatec.Tests
{
    // The screens and services written from their callers (002 App, Reports).
    [Collection("Android host")]
    public class ScreensTests
    {
        class Caller : Activity
        {
            public Intent Data;
            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) => Data = data;
        }

        [Fact]
        public void TheLegendPickedGoesBackToTheEditorAsItsLabel()
        {
            ProductLocalization.LocalizationFunction = key => key;
            var tile = ProductFactory.Instance.CreateProduct(ProductType.Tile);
            tile.FepID = "Oak 20";
            var caller = (Caller)ActivityThread.Launch(new Intent(null, typeof(Caller)));
            caller.StartActivityForResult(LegendSelectActivity.CreateIntent(caller, new List<IProduct> { ProductFactory.Instance.CreateProduct(ProductType.Tile), tile }), 1);
            ActivityThread.RunPending();

            Host.Commands.Run("item RecyclerView 1", TextWriter.Null);
            Host.Commands.Run("menu action_done", TextWriter.Null);
            ActivityThread.RunPending();

            Assert.Same(caller, ActivityThread.Current);
            Assert.Equal(tile.GetProductTitle(), LegendSelectActivity.GetResultLabel(caller.Data));
            caller.Finish();
            ActivityThread.RunPending();
        }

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

        [Fact]
        public void ScanningTheFourWallsOfARoomHandsItsCornersToTheEditor()
        {
            // The stand-in Tango device stands in the middle of a 4 x 5 m room; its panoramic
            // camera's u runs once round it, so taps at a quarter of the width apart meet the walls.
            var caller = (Caller)ActivityThread.Launch(new Intent(null, typeof(Caller)));
            caller.StartActivityForResult(FloorPlanActivity.CreateIntent(caller), 1);
            ActivityThread.RunPending();
            var surface = (Android.Views.View)typeof(FloorPlanActivity).GetField("_surfaceView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ActivityThread.Current);
            foreach (var u in new[] { 0.5f, 0.75f, 0f, 0.25f })
            {
                Host.Commands.Run($"touch GLSurfaceView up {u * surface.Width} {surface.Height / 2}", TextWriter.Null);
            }
            Host.Commands.Run("tap done_btn", TextWriter.Null);
            // The plan is built off the UI thread; the preview replaces the measuring screen after.
            for (int i = 0; i < 500 && ActivityThread.Current.FindViewById(Gartatec.Resource.Id.keep_measure_btn) == null; i++)
            {
                System.Threading.Thread.Sleep(10);
                ActivityThread.RunPending();
            }
            Host.Commands.Run("tap done_btn", TextWriter.Null);
            ActivityThread.RunPending();

            var rooms = FloorPlanActivity.GetRoomVerticesFromData(caller.Data);
            Assert.Single(rooms);
            var bounds = PolygonUtils.GetBoundsByVertices(rooms[0]);
            Assert.Equal(4, bounds.Width(), 3);
            Assert.Equal(5, bounds.Height(), 3);
            caller.Finish();
            ActivityThread.RunPending();
        }

        [Fact]
        public void RightAngleAdjustmentSquaresWallsWithinTheRangeOnly()
        {
            // The second wall is 1.1 degrees off square, the last 5.7 degrees.
            var room = new TangoRoom(new float[] { 0, 0, 4, 0, 4.1f, 5, 0.5f, 5 }) { RangeToAlign = 2, AdjustRightAngle = true };
            var v = room.Vertices;
            double Dot(int a, int b, int c) => (v[2 * b] - v[2 * a]) * (v[2 * c] - v[2 * b]) + (v[2 * b + 1] - v[2 * a + 1]) * (v[2 * c + 1] - v[2 * b + 1]);
            Assert.Equal(0, Dot(0, 1, 2), 3);
            Assert.Equal(0, Dot(1, 2, 3), 3);
            Assert.NotEqual(0, Dot(2, 3, 0), 1);
        }

        [Collection("M2Client")]
        public class Reports
        {
            [Fact]
            public void AReportIsWrittenAsAPdfWithAPageForEachTemplatePage()
            {
                // The signed-in client of CloudTests holds the account's print templates.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CloudTests).TypeHandle);
                var template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
                using (var zip = System.IO.Compression.ZipFile.Open(template, System.IO.Compression.ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("_serialized_content.xml").Open()))
                {
                    writer.Write("<PrintDocument _xid=\"id0\"><PrintPage Title=\"Plan\"><PrintText Text=\"Kitchen\" /></PrintPage><PrintPage Title=\"Estimate\"><PrintText Text=\"Tiles\" /></PrintPage></PrintDocument>");
                }
                var templateId = M2Client.Instance.ProfileMgr.ImportPrintTemplate(template).CloudSyncMeta.Id;
                var profile = PdfReportProvider.GetAllProfile(null).Profiles.Single(p => p.TemplateId == templateId);

                var report = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "report.pdf");
                new PdfReportProvider(null).CreateReport(report, profile, null, new FepPrintEngine(new FepModel(), "Kitchen"));

                using (var reader = Docnet.Core.DocLib.Instance.GetDocReader(File.ReadAllBytes(report), new Docnet.Core.Models.PageDimensions(1.0)))
                {
                    Assert.Equal(2, reader.GetPageCount());
                }
            }
        }
    }
}
