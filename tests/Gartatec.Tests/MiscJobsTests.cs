using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Activity = Android.App.Activity;
using Android.Content;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using SkiaSharp;
using Xunit;

namespace Gartatec.Tests
{
    // The devices, photo, markup, 3D, signature and help jobs (jobs.md 15-17, 37-42) from the start: the host
    // program in a process of its own, driven by its commands, as a new user runs them.
    [Collection("Android host")]
    public class MiscJobsTests
    {
        const string Project = "tap fab_add\ntype EditText Kitchen\ntap button1\n";

        const string LogIn = "type login_email tester@example.com\ntype login_password secret\ntap login_button\n";

        // A sign-in from the editor goes back to the list, which brings in the guest's project: it is opened again.
        const string SignIn = "tap button1\n" + LogIn + "wait fab_add\ntap button1\nitem rv_diagrams 0\n";

        /// <summary>Runs the host on a data folder (a new one by default): the device type asked first, a project
        /// made and opened in the editor when asked, then the commands; its output.</summary>
        static string Run(string commands, bool editor = true, string data = null)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            data ??= NewData();
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            run.StandardInput.Write("tap button1\n" + (editor ? Project + "item rv_diagrams 0\n" : "")
                + commands.Replace("\r", "") + "\nquit\n");
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.DoesNotContain("\nerror: ", "\n" + output);
            return output;
        }

        static string NewData() => Directory.CreateTempSubdirectory("gartatec-misc-").FullName;

        /// <summary>The printed screens, in turn, each with what was printed after it.</summary>
        static string[] Screens(string output) => ("\n" + output).Split("\nactivity ").Skip(1).ToArray();

        /// <summary>A plain photo, as the camera or the album would give it.</summary>
        static string Photo(SKColor color)
        {
            var path = Path.Combine(NewData(), "photo.png");
            using (var bitmap = new SKBitmap(540, 960))
            {
                bitmap.Erase(color);
                using (var file = File.Create(path))
                    bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            }
            return path;
        }

        /// <summary>The project the account (the guest by default) saved, read back.</summary>
        static IModel Saved(string data, string account = "valvolio.corp")
        {
            FepShape.Initialize(null);
            IModel saved = Shape.Factory.CreateModel();
            saved.XmlZipBaseFolder = Path.Combine(data, "load");
            using (saved.CommandMgr.Init())
                ModelStore.Load(saved, Directory.GetFiles(Path.Combine(data, "files", account), "*.fez", SearchOption.AllDirectories).Single());
            return saved;
        }

        [Fact]
        public void ALaserMeterIsConnectedFromTheEditorOnceSignedIn()
        {
            var screens = Screens(Run("screen\ntap device_connection_view\nscreen\n" + SignIn
                + "tap device_connection_view\nscreen\nitem recyclerView 1\nscreen\nmeter 2"));

            // The guest is asked to sign in first; then the scan lists the paired meter and the ones found.
            Assert.Contains("image=ic_dist_24dp", screens[0]);
            Assert.Contains("TextView message \"Tip first use\"", screens[1]);
            Assert.StartsWith("Gartatec.Fep.App.BleDeviceListActivity", screens[2]);
            Assert.Contains("recyclerView 6 items", screens[2]);
            Assert.Contains("device_name \"Ixdalin GLM100C\"\n        TextView device_desc \"Paired device\"", screens[2]);
            Assert.Contains("device_name \"DISTO D2 1234\"\n        TextView device_desc \"Available device\"", screens[2]);
            // Connected, the list closes and the editor shows the meter connected.
            Assert.StartsWith("Gartatec.Fep.App.DiagramActivity", screens[3]);
            Assert.Contains("toast: Connection succeeded", screens[2]);
            Assert.Contains("image=ic_distance_meter_connected", screens[3]);
            Assert.Contains("meter: sent 2 m", screens[3]);
        }

        [Fact]
        public void MeterReadingsBecomeRoomsInTheEditor()
        {
            // A Meazor room (two crossing outlines refused, the first crossed by its closing side, then a 3 x 2 m one
            // above the view's centre: y runs up), then a Disto's readings with "continuous ortho line" on: 4, 0
            // (refused), 3, 4 m; the outline closed into a room.
            var screens = Screens(Run("tap device_connection_view\n" + SignIn + "tap device_connection_view\nitem recyclerView 5\n"
                + "meter room 0,0 4,0 0,3 4,3\nscreen\ntap button1\n"
                + "meter room 0,0 4,3 4,0 0,3\nscreen\ntap button1\nmeter room 0,1 3,1 3,3 0,3\n"
                + "touch tool_view down 702 760\ntouch tool_view up 702 760\nscreen\ntap button_Close\n"
                + "tap device_connection_view\nitem recyclerView 1\ntap addImageView\nitem recyclerView 1\n"
                + "touch tool_view down 300 300\ntouch tool_view move 400 300\ntouch tool_view up 400 300\nitem OptionBar 4\n"
                + "meter 4\nmeter 0\nmeter 3\nmeter 4\nitem OptionBar 13\ntap positive_button\nback\n"
                + "touch tool_view down 520 366\ntouch tool_view up 520 366\nscreen"));

            Assert.Contains("TextView message \"Measure result polygon has intersection\"", screens[^4]);
            Assert.Contains("TextView message \"Measure result polygon has intersection\"", screens[^3]);
            Assert.Contains("textView_Description \"64.62SF, 32'10\"\"", screens[^2]);
            Assert.Contains("toast: Invaid length", screens[^2]);
            Assert.Contains("textView_Description \"129.17SF, 45'11\"\"", screens[^1]);
        }

        [Fact]
        public void ATangoScanOfTheFourWallsAddsTheRoomToTheEditor()
        {
            // The stand-in device stands in a 4 x 5 m room; across the view, u runs once round it.
            var output = Run("menu action_more\nmenu action_tango_measurement\n"
                + "touch GLSurfaceView down 540 300\ntouch GLSurfaceView up 540 300\ntouch GLSurfaceView down 810 300\ntouch GLSurfaceView up 810 300\n"
                + "tap done_btn\ntouch GLSurfaceView down 1075 300\ntouch GLSurfaceView up 1075 300\n"
                + "touch GLSurfaceView down 270 300\ntouch GLSurfaceView up 270 300\nscreen\ntap done_btn\nscreen\ntap done_btn\n"
                + "touch tool_view down 540 975\ntouch tool_view up 540 975\nscreen");
            var screens = Screens(output);

            // Two walls are no room yet; four are, previewed, then handed to the editor.
            Assert.Contains("toast: Warning measure valid room", output);
            Assert.Contains("measure_state \"Measurement state 4, 0\"", screens[^3]);
            Assert.Contains("PlanView floor_plan", screens[^2]);
            Assert.StartsWith("Gartatec.Fep.App.DiagramActivity", screens[^1]);
            Assert.Contains("textView_Description \"215.28SF, 59'1\"\"", screens[^1]);
        }

        [Fact]
        public void ARoomsFloorConditionFormIsKeptWithItAndAppliedToAnother()
        {
            // Forms need sign-in: a signed-in account without a licence opens a shared project of two rooms.
            var data = NewData();
            FepShape.Initialize(null);
            // The tapped room's form was filled before: its values are the stored shape data.
            const string Filled = "{\"condition\":\"Cracked\",\"moisture\":\"12%\",\"notes\":\"Near the door\"}";
            IModel shared = Shape.Factory.CreateModel();
            shared.XmlZipBaseFolder = Path.Combine(data, "made");
            using (shared.CommandMgr.Start())
            {
                shared.Layers[0].Rooms.Add(Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(0, 0, 4000, 3000))));
                shared.Layers[0].Rooms.Add(Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(5000, 0, 7000, 3000))));
                shared.SetShapeHtmlData(shared.Layers[0].Rooms[0], Filled);
                shared.CommandMgr.Commit();
            }
            var file = Path.Combine(data, "Two.fez");
            Assert.True(ModelStore.Save(shared, file));
            var output = Run("menu home\ntap bt_sign_in\n" + LogIn + $"back\nopen {file}\nwait addImageView\n"
                + "touch tool_view down 323 958\ntouch tool_view up 323 958\ntap textView_FloorCondition\nscreen\nback\n"
                + "tap textView_FloorCondition\nmenu setting\nitem check_list 0\nscreen\ntap button1\nback\nback", editor: false, data: data);

            // The form the cloud stand-in serves, its values put in when it opens and handed back when it is left:
            // kept on reopening, and the Apply copies them to the other room.
            Assert.Contains("WebView web_view url=/", Screens(output)[0]);
            Assert.Contains("titleTextView \"Apply condition\"", Screens(output)[1]);
            var saved = Saved(data, "tester@example.com");
            Assert.All(saved.Layers[0].Rooms, room =>
            {
                Assert.True(saved.GetShapeHtmlData(room, out var values));
                Assert.Equal(Filled, values);
            });
        }

        [Fact]
        public void PhotosAttachedOnTheDashboardAreDescribedSortedBrowsedAndDeleted()
        {
            var data = NewData();
            var screens = Screens(Run(Project + "tap rl_dashboard\ntap photos_item\nmenu option_add\ntap Door condition image title 0\n"
                + $"item RecyclerView 0\npick {Photo(SKColors.White)}\ntap arrow\ntype EditText North wall crack\ntap button1\ntap positive_button\n"
                + $"menu option_add\ntap Door condition image title 0\nitem RecyclerView 1\npick {Photo(SKColors.Gray)}\ntap positive_button\n"
                + "menu option_sorting\nitem recycler 2\nscreen\nitem list_view 1\nscreen\nmenu menu_delete\ntap button1\nscreen\nback\nscreen\nback\nback",
                editor: false, data: data));

            // Sorted by room: the floor's header above its photos, and the fold menu offered.
            Assert.Contains("list_view 3 items", screens[0]);
            Assert.Contains("option_expand(", screens[0]);
            Assert.Contains("PhotoPagesActivity \"1/2\"", screens[1]);
            Assert.Contains("description_text_view \"North wall crack\"", screens[1]);
            Assert.Contains("PhotoPagesActivity \"1/1\"", screens[2]);
            Assert.Contains("list_view 2 items", screens[3]);
            var photo = Assert.Single(Saved(data).Photos);
            Assert.Equal("", photo.Description);
        }

        [Fact]
        public void ClearingARoomsPhotosAsksFirst()
        {
            var output = Run("tap addImageView\nitem recyclerView 3\ntouch tool_view down 200 400\ntouch tool_view move 250 450\n"
                + "touch tool_view move 700 900\ntouch tool_view up 700 900\ntap positive_button\nback\n"
                + "touch tool_view down 475 675\ntouch tool_view up 475 675\ntap button_Photos\nmenu action_add_a_photo\nitem RecyclerView 0\n"
                + $"pick {Photo(SKColors.White)}\nback\ntouch tool_view down 475 675\ntouch tool_view up 475 675\ntap button_ClearPhotos\ntap android:button2\n"
                + "touch tool_view down 475 675\ntouch tool_view up 475 675\nscreen\ntap button_ClearPhotos\nscreen\ntap button1\n"
                + "touch tool_view down 475 675\ntouch tool_view up 475 675\nscreen\ntap button_Photos\nscreen");
            var screens = Screens(output);

            // Cancelled, the photo stays; confirmed (it cannot be undone), the room has none.
            Assert.Contains("TextView button_ClearPhotos", screens[^4]);
            Assert.Contains("TextView message \"Error no undo\"", screens[^3]);
            Assert.DoesNotContain("button_ClearPhotos", screens[^2]);
            Assert.Contains("RecyclerView 0 items", screens[^1]);
        }

        [Fact]
        public void APhotoMarkedUpIsSavedWithTheMarkupBurntIn()
        {
            var data = NewData();
            // An arrow, a rectangle (then undone) and a flick too short for a scribble.
            var output = Run(Project + "tap rl_dashboard\ntap photos_item\nmenu option_add\ntap Door condition image title 0\n"
                + $"item RecyclerView 0\npick {Photo(SKColors.White)}\ntap positive_button\nitem list_view 0\nmenu menu_markup\n"
                + "touch sketch_sketchView down 100 300\ntouch sketch_sketchView move 200 400\ntouch sketch_sketchView move 400 600\ntouch sketch_sketchView up 400 600\n"
                + "item sketch_rv 5\ntouch sketch_sketchView down 500 300\ntouch sketch_sketchView move 600 400\ntouch sketch_sketchView move 900 700\ntouch sketch_sketchView up 900 700\n"
                + "item sketch_rv 4\ntouch sketch_sketchView down 100 1500\ntouch sketch_sketchView move 150 1550\ntouch sketch_sketchView up 200 1500\n"
                + "menu action_undo\nmenu action_done\nscreen\nback\nback\nback", editor: false, data: data);

            Assert.Contains("PhotoPagesActivity \"1/1\"", output);
            // The project keeps the marked-up image in place of the photo taken.
            using var project = System.IO.Compression.ZipFile.OpenRead(Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp"), "*.fez", SearchOption.AllDirectories).Single());
            var entry = Assert.Single(project.Entries, e => e.FullName.StartsWith("Photos/"));
            Assert.DoesNotContain(".png", entry.Name);
            using var stream = new MemoryStream();
            using (var open = entry.Open()) open.CopyTo(stream);
            using var image = SKBitmap.Decode(stream.ToArray());
            // Where the touches were on the 1080 x 1920 screen, over the photo shown under them.
            SKColor At(int x, int y) => image.GetPixel(x * image.Width / 1080, y * image.Height / 1920);
            Assert.True(At(250, 450).Red > 200 && At(250, 450).Green < 120, "the arrow is drawn in red");
            Assert.True(At(500, 500).Green > 200, "the undone rectangle is not");
            Assert.True(At(150, 1550).Green > 200, "nor the flick");
        }

        [Fact]
        public void AnArrowDrawnFromWhereADeletedArrowEndedIsDrawn()
        {
            // An arrow, tapped (selected) and deleted; the next arrow starts where the deleted one's end handle was.
            var shot = Path.Combine(NewData(), "markup.png");
            Run(Project + "tap rl_dashboard\ntap photos_item\nmenu option_add\ntap Door condition image title 0\n"
                + $"item RecyclerView 0\npick {Photo(SKColors.White)}\ntap positive_button\nitem list_view 0\nmenu menu_markup\n"
                + "touch sketch_sketchView down 100 300\ntouch sketch_sketchView move 200 400\ntouch sketch_sketchView move 400 600\ntouch sketch_sketchView up 400 600\n"
                + "touch sketch_sketchView down 250 450\ntouch sketch_sketchView up 250 450\nitem sketch_rv 3\n"
                + "touch sketch_sketchView down 400 600\ntouch sketch_sketchView move 500 700\ntouch sketch_sketchView move 700 900\ntouch sketch_sketchView up 700 900\n"
                + $"shot sketch_sketchView {shot}", editor: false);

            using var image = SKBitmap.Decode(shot);
            Assert.True(image.GetPixel(250, 450).Red < 200, "the deleted arrow is gone");
            Assert.True(image.GetPixel(550, 750).Red > 200 && image.GetPixel(550, 750).Green < 120, "the new arrow is drawn in red");
        }

        [Fact]
        public void HelpSupportTheLicenceAgreementAndTheReviewAfterSharing()
        {
            var shot = Path.Combine(NewData(), "eula.png");
            var output = Run($"menu home\ntap ll_terms_of_service\nshot PdfView {shot}\nback\ntap ll_privacy\nscreen\nback\nback\n"
                + "tap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\nmenu action_more\nmenu action_help\n"
                + "menu help_quick_start_guide\nscreen\nback\nmenu action_more\nmenu action_help\nmenu help_email_us_your_question\n"
                + "tap shareButton\nmenu action_share_project_file\n" + SignIn + "tap shareButton\nmenu action_share_project_file", editor: false);

            using (var eula = SKBitmap.Decode(shot))
                Assert.Contains(Enumerable.Range(0, 200).Select(y => eula.GetPixel(260 + y, 115)), c => c.Red < 100);
            Assert.Contains("web_view url=https://www.vendor.example/privacy-policy", output);
            Assert.Contains("web_view url=https://help.example/kb/articles/phone-quickstart-guide", output);
            Assert.Contains("intent: android.intent.action.SENDTO mailto: EMAIL=support@", output);
            // Back from sharing (sign-in needed), the app asks for a review.
            Assert.Contains("intent: android.intent.action.SEND application/octet-stream", output);
            Assert.EndsWith("review: the in-app review flow ran\n", output);
        }

        [Fact]
        public void TheThreeDViewOfARoundRoomDrawsItsFloorAndWalls()
        {
            // A round room of 96 sides, handed over as a file: its floor's mesh outgrows the 3D view's first vertex
            // buffer, which then grows while the floor is written into it.
            var data = NewData();
            FepShape.Initialize(null);
            IModel shared = Shape.Factory.CreateModel();
            shared.XmlZipBaseFolder = Path.Combine(data, "made");
            using (shared.CommandMgr.Start())
            {
                shared.Layers[0].Rooms.Add(Shape.Factory.CreateRoom(new Polygon2d(new Point2d(3000, 3000), 3000, 96)));
                shared.CommandMgr.Commit();
            }
            var file = Path.Combine(data, "Round.fez");
            Assert.True(ModelStore.Save(shared, file));
            var output = Run($"open {file}\nwait addImageView\nmenu action_more\nmenu action_3d\nscreen\nback\nback", editor: false, data: data);

            Assert.Contains("ModelGLView model_gl_view last frame: ", output);
        }
    }

    // The 3D view and the signature pad, launched in the test's own Android host.
    [Collection("Android host")]
    public class MiscScreensTests
    {
        class Caller : Activity
        {
            public Intent Data;
            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) => Data = data;
        }

        public MiscScreensTests()
        {
            FepShape.Initialize(null);
        }

        [Fact]
        public void TheThreeDViewDrawsTheFloorAndWallsOfTheSelectedLayer()
        {
            var model = Shape.Factory.CreateModel();
            using (model.CommandMgr.Init())
                model.Layers[0].Rooms.Add(Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(0, 3000, 4000, 0)), false));
            Gartatec.Fep.AppContext.Default.ProjectPool.Put("three-d", new ModelContext(model, new Size2d(1080, 1920), typeof(LayerContext)));

            var view = ActivityThread.Launch(Gartatec.Fep.Drawing3D.Model3dActivity.CreateIntent(null, "three-d"));
            ActivityThread.RunUntilIdle();
            var screen = new StringWriter();
            Host.Commands.Run("screen", screen);

            // The floor and the four walls' faces, each a quad of two triangles buffered once.
            Assert.Contains("ModelGLView model_gl_view last frame: 22 draw calls, 44 triangles", screen.ToString());
            view.Finish();
            ActivityThread.RunPending();
        }

        [Fact]
        public void ASignatureKeepsThePadsProportionAndNothingDrawnGivesNoFile()
        {
            var caller = (Caller)ActivityThread.Launch(new Intent(null, typeof(Caller)));
            string Sign(string strokes)
            {
                caller.StartActivityForResult(Gartatec.Fep.App.HandWritingActivity.CreateIntent(caller, null, 400, 150), 1);
                ActivityThread.RunUntilIdle();
                foreach (var stroke in strokes.Split('\n', StringSplitOptions.RemoveEmptyEntries))
                    Host.Commands.Run("touch handWritingView " + stroke, TextWriter.Null);
                Host.Commands.Run("menu save", TextWriter.Null);
                ActivityThread.RunPending();
                Assert.Same(caller, ActivityThread.Current);
                return Gartatec.Fep.App.HandWritingActivity.GetHandWritingPath(caller.Data);
            }

            var path = Sign("down 100 100\nmove 300 200\nmove 500 100\nup 600 200");
            Assert.Equal("", Sign(""));

            using var png = SKBitmap.Decode(path);
            // The pad is as wide as the screen and keeps the 400 x 150 proportion.
            Assert.Equal((1080, 405), (png.Width, png.Height));
            Assert.Equal(0, png.GetPixel(900, 350).Alpha);
            Assert.Contains(Enumerable.Range(0, 405).Select(y => png.GetPixel(300, y)), c => c.Red < 100);
            caller.Finish();
            ActivityThread.RunPending();
        }
    }
}
