using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Gartatec.Fep.App;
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
        public void ScanningTheFourWallsOfARoomHandsItsCornersBack()
        {
            // The stand-in device stands in the middle of a 4 x 5 m room; across the view, u runs once round it.
            var caller = (Caller)ActivityThread.Launch(new Intent(null, typeof(Caller)));
            caller.StartActivityForResult(FloorPlanActivity.CreateIntent(caller), 1);
            ActivityThread.RunPending();
            var surface = ActivityThread.Current.FindViewById<Android.Views.ViewGroup>(Gartatec.Resource.Id.add_floor_plan_surface_parent).GetChildAt(0);
            foreach (var u in new[] { 0.5f, 0.75f, 0f, 0.25f })
            {
                Host.Commands.Run($"touch GLSurfaceView down {u * surface.Width} {surface.Height / 2}", TextWriter.Null);
                Host.Commands.Run($"touch GLSurfaceView up {u * surface.Width} {surface.Height / 2}", TextWriter.Null);
            }
            // Done builds the plan off the UI thread, then shows it with its own done button.
            Host.Commands.Run("tap done_btn", TextWriter.Null);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (ActivityThread.Current.FindViewById(Gartatec.Resource.Id.rebuild_btn) == null && clock.ElapsedMilliseconds < 5000)
                ActivityThread.RunUntilIdle(20);
            Host.Commands.Run("tap done_btn", TextWriter.Null);
            ActivityThread.RunPending();

            Assert.Same(caller, ActivityThread.Current);
            var vertices = FloorPlanActivity.GetRoomVerticesFromData(caller.Data).Single();
            Assert.Equal(8, vertices.Length);
            var xs = vertices.Where((_, i) => i % 2 == 0).ToList();
            var ys = vertices.Where((_, i) => i % 2 == 1).ToList();
            Assert.Equal(4, xs.Max() - xs.Min(), 3);
            Assert.Equal(5, ys.Max() - ys.Min(), 3);
            caller.Finish();
            ActivityThread.RunPending();
        }

        /// <summary>Runs the host program on the data folder with the commands; its output.</summary>
        static string RunHost(string data, string commands)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            run.StandardInput.Write(commands + "\nquit\n");
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.DoesNotContain("\nerror: ", "\n" + output);
            return output;
        }

        [Fact]
        public void TheProjectSettingsChosenInTheEditorAreKeptWithTheProject()
        {
            var data = Directory.CreateTempSubdirectory("gartatec-screens-").FullName;
            RunHost(data, "tap button1\ntap fab_add\ntap button1\nitem rv_diagrams 0\nmenu action_more\nmenu action_setting\n"
                + "tap Measure system\nitem ListView 0\ntap button1\nmenu action_done\nback");

            var settings = RunHost(data, "item rv_diagrams 0\nmenu action_more\nmenu action_setting\nscreen").Split("activity ").Last();
            Assert.StartsWith("Gartatec.Fep.App.ProjectSettingsActivity", settings);
            Assert.Contains("TextView title \"Measure system\"\n      FrameLayout widget_layout\n        TextView \"Metric\"", settings.Replace("\r", ""));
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
