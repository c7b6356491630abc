using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using SkiaSharp;
using Xunit;

namespace Gartatec.Tests
{
    // The drawing jobs (editor, rooms, templates, annotations, shape actions, floors, plan underlay), each from the
    // start: the host program in a process of its own on a data folder of its own, then the project file it saved.
    [Collection("Android host")]
    public class DrawingJobsTests
    {
        public DrawingJobsTests()
        {
            FepShape.Initialize(null);
        }

        // The phone, a project named Kitchen opened in the editor.
        const string Phone = "tap button1\ntap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\n";
        // A 12' x 18' room by size (the dialog's defaults), in the middle of the editor.
        const string RoomBySize = "tap addImageView\nitem recyclerView 2\ntap positive_button\n";

        /// <summary>Runs the host with the commands; when given, waits (before quitting) until the saved project
        /// passes the check. The host's output.</summary>
        static string Run(string data, string commands, Func<IModel, bool> waitFor = null)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            var output = run.StandardOutput.ReadToEndAsync();
            run.StandardInput.Write(commands);
            run.StandardInput.Flush();
            var clock = Stopwatch.StartNew();
            while (waitFor != null && clock.Elapsed.TotalSeconds < 60 && !Saved(data, waitFor))
                System.Threading.Thread.Sleep(500);
            run.StandardInput.Write("quit\n");
            run.StandardInput.Close();
            run.WaitForExit();
            Assert.DoesNotContain("\nerror: ", "\n" + output.Result);
            return output.Result;
        }

        static bool Saved(string data, Func<IModel, bool> check)
        {
            // A project not written yet, or being written, is read again later.
            try { return check(Saved(data)); }
            catch (Exception) { return false; }
        }

        static IModel Saved(string data)
        {
            IModel saved = Shape.Factory.CreateModel();
            saved.XmlZipBaseFolder = Path.Combine(data, "load");
            using (saved.CommandMgr.Init())
                ModelStore.Load(saved, Directory.GetFiles(data, "*.fez", SearchOption.AllDirectories).Single());
            return saved;
        }

        /// <summary>The box of a canvas shot's walls (their opaque light grey fill), in pixels.</summary>
        static (int Left, int Top, int Right, int Bottom) Walls(string png)
        {
            using var shot = SKBitmap.Decode(png);
            var wall = Enumerable.Range(0, shot.Width * shot.Height).Where(i => shot.GetPixel(i % shot.Width, i / shot.Width) == SKColors.LightGray)
                .Select(i => (X: i % shot.Width, Y: i / shot.Width)).ToList();
            return (wall.Min(p => p.X), wall.Min(p => p.Y), wall.Max(p => p.X) + 1, wall.Max(p => p.Y) + 1);
        }

        static string NewData() => Directory.CreateTempSubdirectory("gartatec-drawing-").FullName;

        [Fact]
        public void TheTabletEditorUndoesRedoesAndSavesEveryThirtySeconds()
        {
            var data = NewData();
            string bySize = Path.Combine(data, "by-size.png"), fitted = Path.Combine(data, "fitted.png");
            // The tablet picked at the first start; two rooms by size (the canvas shot after the first), both undone,
            // one redone, then zoom to fit (shot again) and the view options; the editor stays open until its timer
            // saves the project.
            var screen = Run(data, "item android:list 0\ntap button1\ntap fab_add\ntype EditText Hall\ntap button1\nitem rv_diagrams 0\n"
                + $"tap menu_tools\nitem recyclerView 2\ntap positive_button\nshot model_view {bySize}\ntap menu_tools\nitem recyclerView 2\ntap positive_button\n"
                + "menu menu_diagram_undo\nmenu menu_diagram_undo\nmenu menu_diagram_redo\nmenu menu_diagram_view\nmenu menu_views_zoom_to_fit\n"
                + $"shot model_view {fitted}\nmenu menu_diagram_view\nmenu menu_views_view_options\ntap positive_button\nscreen\n",
                m => m.Layers[0].Rooms.Count > 0);

            Assert.StartsWith("activity Gartatec.Fep.App.PadDiagramActivity", screen.Substring(screen.LastIndexOf("activity ")));
            // The canvas is the screen below the toolbar; the room by size is in its middle, and zoomed to fit the
            // 12' x 18' plan spans its width less the 8 dp margins (and the walls' outline), in the middle of its height.
            Assert.Contains($"shot: 1080x1808 -> {fitted}", screen);
            var walls = Walls(bySize);
            Assert.Equal((540, 904), ((walls.Left + walls.Right) / 2, (walls.Top + walls.Bottom) / 2));
            walls = Walls(fitted);
            Assert.Equal((17, 1080 - 17, 904), (walls.Left, walls.Right, (walls.Top + walls.Bottom) / 2));
            var room = Assert.Single(Saved(data).Layers[0].Rooms).Floor.GeoRegion.BoundingRect;
            Assert.Equal(12 * 304.8, room.Width, 3);
            Assert.Equal(18 * 304.8, room.Height, 3);
        }

        [Fact]
        public void ARoomDraggedToSizeIsMovedByDraggingItAndSavedOnLeavingTheEditor()
        {
            var data = NewData();
            // The tools' "drag to size" (row 3), a square drag, the room's details confirmed; then the room
            // dragged 90 pixels right (the select tool hands it to the move tool) and the editor left.
            Run(data, Phone + "tap addImageView\nitem recyclerView 3\ntouch tool_view down 200 400\ntouch tool_view move 250 450\n"
                + "touch tool_view move 700 900\ntouch tool_view up 700 900\ntap positive_button\nback\n"
                + "touch tool_view down 475 675\ntouch tool_view move 505 675\ntouch tool_view move 565 675\ntouch tool_view up 565 675\nback\nback\n");

            var bounds = Assert.Single(Saved(data).Layers[0].Rooms).Floor.GeoRegion.BoundingRect;
            // From the drag's first move (250, 450) to (700, 900): 450 pixels square at the editor's starting scale.
            Assert.Equal(bounds.Width, bounds.Height, 6);
            Assert.Equal(4167, bounds.Width, 0);
            // Drawn from -2685, then moved 90 pixels right.
            Assert.Equal(-1852, bounds.Left, 0);
        }

        [Fact]
        public void AFreeDrawnRoomsWallIsSplitAtATypedLengthAndZeroLengthsAreRefused()
        {
            var data = NewData();
            // A zero width by size is refused; then four corners drawn free (a point lands 96 pixels up and left
            // of the finger) and closed; the room's Edit, Split wall on the top wall, 0 (refused) and 5 feet typed.
            var screen = Run(data, Phone + "tap addImageView\nitem recyclerView 2\ntap Width\ntype input_edit_text 0'\ntap btn_done\n"
                + "tap positive_button\nscreen\ntap button1\ntap negative_button\ntap addImageView\nitem recyclerView 1\n"
                + string.Concat(new[] { (300, 500), (800, 500), (800, 1000), (300, 1000) }.Select(p =>
                    $"touch tool_view down {p.Item1} {p.Item2}\ntouch tool_view move {p.Item1 + 20} {p.Item2 + 20}\n"
                    + $"touch tool_view move {p.Item1 + 96} {p.Item2 + 96}\ntouch tool_view up {p.Item1 + 96} {p.Item2 + 96}\n"))
                + "item OptionBar 13\ntap positive_button\nback\ntouch tool_view down 500 700\ntouch tool_view up 500 700\n"
                + "tap button_Edit\nitem RecyclerView 4\ntouch tool_view down 500 450\ntouch tool_view move 520 470\n"
                + "touch tool_view move 648 548\ntouch tool_view up 648 548\nitem OptionBar 1\ntap 0\ntap Done\ntap 5\ntap Done\n"
                + "back\nback\nback\n");

            Assert.Contains("message \"Param can not smaller than value Width, 1'0\"\"", screen);
            Assert.Contains("toast: GreaterThanZero", screen);
            var lines = Assert.Single(Saved(data).Layers[0].Rooms).Floor.GeoRegion.Lines;
            Assert.Equal(5, lines.Count);
            Assert.Contains(lines, l => Math.Abs(l.Length - 5 * 304.8) < 1e-6);
        }

        [Fact]
        public void TheHalfOfASplitWallIsDraggedOutAsANewCorner()
        {
            var data = NewData();
            // The free-drawn room of the test above, its top wall split at 5 feet; Resize by drag, the right half's
            // handle dragged down: the wall beside it, in line, stays and a step is made (refused before).
            Run(data, Phone + "tap addImageView\nitem recyclerView 1\n"
                + string.Concat(new[] { (300, 500), (800, 500), (800, 1000), (300, 1000) }.Select(p =>
                    $"touch tool_view down {p.Item1} {p.Item2}\ntouch tool_view move {p.Item1 + 20} {p.Item2 + 20}\n"
                    + $"touch tool_view move {p.Item1 + 96} {p.Item2 + 96}\ntouch tool_view up {p.Item1 + 96} {p.Item2 + 96}\n"))
                + "item OptionBar 13\ntap positive_button\nback\ntouch tool_view down 500 700\ntouch tool_view up 500 700\n"
                + "tap button_Edit\nitem RecyclerView 4\ntouch tool_view down 500 450\ntouch tool_view move 520 470\n"
                + "touch tool_view move 648 548\ntouch tool_view up 648 548\nitem OptionBar 1\ntap 5\ntap Done\nback\nback\n"
                + "touch tool_view down 500 700\ntouch tool_view up 500 700\ntap button_Edit\nitem RecyclerView 1\n"
                + "touch tool_view down 717 501\ntouch tool_view move 717 526\ntouch tool_view move 717 600\ntouch tool_view up 717 600\n"
                + "back\nback\nback\n");

            Assert.Equal(6, Assert.Single(Saved(data).Layers[0].Rooms).Floor.GeoRegion.Lines.Count);
        }

        [Fact]
        public void AnElevationDrawnOffTheRoomsAfterOneThatDidNotCloseIsNotAddedToTheRoom()
        {
            var data = NewData();
            // One corner in the room and Back (too few to close); then the tool again, three corners below the
            // room and Back: no floor under them, so no elevation (it went to the room before).
            var screen = Run(data, Phone + RoomBySize + "tap addImageView\nitem recyclerView 8\ntouch tool_view down 500 800\n"
                + "touch tool_view move 520 820\ntouch tool_view move 596 896\ntouch tool_view up 596 896\n"
                + "back\ntap addImageView\nitem recyclerView 8\n"
                + string.Concat(new[] { (300, 1600), (700, 1600), (500, 1800) }.Select(p =>
                    $"touch tool_view down {p.Item1} {p.Item2}\ntouch tool_view move {p.Item1 + 20} {p.Item2 + 20}\n"
                    + $"touch tool_view move {p.Item1 + 96} {p.Item2 + 96}\ntouch tool_view up {p.Item1 + 96} {p.Item2 + 96}\n"))
                + "back\nscreen\nback\n");

            Assert.DoesNotContain("ElevationDetailsLayout", screen);
            var layer = Saved(data).Layers[0];
            Assert.Empty(Assert.Single(layer.Rooms).FloorElevations);
            Assert.Empty(layer.TopElevations);
        }

        [Fact]
        public void DoorsStairsAndCurbsComeFromTemplatesAndARoomIsSavedAsOne()
        {
            var data = NewData();
            // A door dropped on the left wall (its details confirmed), the straight stair below the room, one
            // curb on the right wall; then the room saved as a shower template, which the shower list offers.
            var screen = Run(data, Phone + RoomBySize
                + "tap addImageView\nitem recyclerView 5\nitem RecyclerView 0\ntouch tool_view down 600 900\ntouch tool_view move 620 920\n"
                + "touch tool_view move 446 1096\ntouch tool_view up 446 1096\ntap positive_button\n"
                + "tap addImageView\nitem recyclerView 6\nitem RecyclerView 0\ntouch tool_view down 500 1500\ntouch tool_view move 520 1520\n"
                + "touch tool_view move 540 1600\ntouch tool_view up 540 1600\ntap positive_button\n"
                + "tap addImageView\nitem recyclerView 7\nitem RecyclerView 0\ntouch tool_view down 700 1000\ntouch tool_view move 720 1020\n"
                + "touch tool_view move 777 1048\ntouch tool_view up 777 1048\ntap positive_button\n"
                + "touch tool_view down 540 800\ntouch tool_view up 540 800\ntap button_SaveAsTemplate\ntap positive_button\n"
                + "tap addImageView\nitem recyclerView 7\nscreen\nback\nback\n");

            Assert.Contains("templateNameTextView \"Room\\n18'0\" x 12'0\"\"", screen);
            var layer = Saved(data).Layers[0];
            var room = Assert.Single(layer.Rooms);
            Assert.Contains(Assert.IsAssignableFrom<IDoor>(Assert.Single(room.OwnWallUnits)).FloorLine, room.Floor.FloorLines);
            Assert.Equal("Straight", Assert.Single(layer.Stairs).Label);
            Assert.Single(room.Floor.FloorLines, l => l.MissingWall);
            // The template is kept: a restart on the same data offers it again.
            var again = Run(data, "item rv_diagrams 0\nwait addImageView\ntap addImageView\nitem recyclerView 7\nscreen\nback\nback\n");
            Assert.Contains("templateNameTextView \"Room\\n18'0\" x 12'0\"\"", again);
        }

        [Fact]
        public void TheAccountsDoorTemplateFileIsOfferedWithTheOpenings()
        {
            var data = NewData();
            Run(data, Phone);
            // A door template file in the account's templates folder, read at the next start.
            var folder = Directory.GetDirectories(data, "Templates", SearchOption.AllDirectories).Single();
            var door = Shape.Factory.CreateDoor();
            door.Label = "Barn";
            new Gartatec.Fep.Templates.TemplateProvider().Save(new IShape[] { door }, Path.Combine(folder, "Door.xml"));
            var screen = Run(data, "item rv_diagrams 0\nwait addImageView\ntap addImageView\nitem recyclerView 5\nscreen\nback\nback\n");
            Assert.Contains("templateNameTextView \"Barn\"", screen);
            Assert.Contains("templateNameTextView \"Pocket\"", screen);
        }

        [Fact]
        public void ANoteFromASnippetInRedADimensionAndHandwritingAnnotateThePlan()
        {
            var data = NewData();
            // A note dragged from inside the room out: its text picked from a snippet added to the list, its
            // colour the second of the picker's; a dimension from two taps; a handwritten stroke.
            Run(data, Phone + RoomBySize
                + "tap addImageView\nitem recyclerView 11\ntouch tool_view down 500 900\ntouch tool_view move 520 880\n"
                + "touch tool_view move 600 300\ntouch tool_view up 600 300\ntap Select from list\ntap add_action_button\n"
                + "type EditText Grout joint 3mm\ntap button1\nitem recyclerView 0\ntap Normal fragment color title\nitem RecyclerView 1\n"
                + "menu action_done\ntap addImageView\nitem recyclerView 14\n"
                + "touch tool_view down 300 1500\ntouch tool_view move 320 1500\ntouch tool_view move 348 1548\ntouch tool_view up 348 1548\n"
                + "touch tool_view down 800 1500\ntouch tool_view move 820 1500\ntouch tool_view move 848 1548\ntouch tool_view up 848 1548\n"
                + "back\ntap addImageView\nitem recyclerView 12\ntouch tool_view down 300 1700\ntouch tool_view move 320 1720\n"
                + "touch tool_view move 500 1800\ntouch tool_view up 700 1700\nback\nback\n");

            var layer = Saved(data).Layers[0];
            var note = Assert.Single(layer.Notes);
            Assert.Equal("Grout joint 3mm", note.Label);
            Assert.Equal(0xFFFF0000, note.NoteFont.Color);
            Assert.Single(layer.Dimensions);
            Assert.Single(layer.Handwritings);
        }

        [Fact]
        public void ARoomRenamedDeactivatedCopiedAndDeletedLeavesItsCopy()
        {
            var data = NewData();
            // The room's details (a new label), Deactivate; a long press copies it, one on empty space pastes
            // the copy below; the first room deleted.
            Run(data, Phone + RoomBySize + "touch tool_view down 540 800\ntouch tool_view up 540 800\ntap button_Details\ntap Label\n"
                + "type EditText Pantry\ntap button1\ntap positive_button\ntouch tool_view down 540 800\ntouch tool_view up 540 800\n"
                + "tap button_Deactivate\nlongtap tool_view 540 800\ntap Copy\nlongtap tool_view 540 1700\ntap Paste\n"
                + "touch tool_view down 540 800\ntouch tool_view up 540 800\ntap button_Delete\nback\n");

            var room = Assert.Single(Saved(data).Layers[0].Rooms);
            Assert.Equal("Pantry", room.Label);
            Assert.False(room.IsActive);
            Assert.Equal(12 * 304.8, room.Floor.GeoRegion.BoundingRect.Width, 3);
            Assert.True(room.Floor.GeoRegion.BoundingRect.Top < -4000);
        }

        [Fact]
        public void FloorsAreAddedRenamedAndDeletedAndAnEmptyNameIsRefused()
        {
            var data = NewData();
            // The layers screen (the tools' Tabs): Basement added, renamed (an empty name refused) to Ground;
            // a second added under its suggested name, then deleted; a row's more button acts on the last row.
            var screen = Run(data, Phone + "tap addImageView\nitem recyclerView 9\ntap layers_new\ntype EditText Basement\ntap button1\n"
                + "tap more_btn\nmenu edit\ntap Name\ntype EditText \ntap button1\ntype EditText Ground\ntap button1\nscreen\n"
                + "tap positive_button\ntap layers_new\ntap button1\ntap more_btn\nmenu delete\ntap button1\nback\nback\n");

            Assert.Contains("toast: Error param required Name", screen);
            // Duplicating a floor is a licence function, which the guest has not.
            Assert.Contains("LinearLayout disabled\n          TextView title \"Duplication\"", screen.Replace("\r", ""));
            Assert.Equal(new[] { "Floor plan default name", "Ground" }, Saved(data).Layers.Select(l => l.Name));
        }

        [Fact]
        public void AnUndoneFloorDeletionPutsTheFloorBackInItsPlace()
        {
            // Three floors, the middle one deleted and the deletion undone: each floor keeps its own context again.
            var model = Shape.Factory.CreateModel();
            using (model.CommandMgr.Init())
                foreach (var name in new[] { "Basement", "Ground" })
                    model.Layers.Add(Shape.Factory.CreateLayer(name, new Gartatec.GeometryLib.Size2d(20000, 20000)));
            var context = new Gartatec.Fep.ViewModels.ModelContext(model, new Gartatec.GeometryLib.Size2d(1080, 1920),
                typeof(Gartatec.Fep.ViewModels.LayerContext));

            context.RemoveLayer(1);
            model.CommandMgr.Undo();

            Assert.Equal(model.Layers.Select(l => l.Name), Enumerable.Range(0, context.LayerCount).Select(i => context[i].Layer.Name));
        }

        [Fact]
        public void ADoorOfAnInactiveRoomDrawsItsMaterialStripFaded()
        {
            // A door in a deactivated room; its strip drawn in the colour of a product assigned to the room's floor.
            var model = new FepModel();
            var door = Shape.Factory.CreateDoor();
            var tile = EstimateTests.Tile();
            tile.DisplayColor = 0xFFFF0000;
            IPlanRegion region;
            using (model.CommandMgr.Start("", false))
            {
                model.Layers.Add(Shape.Factory.CreateLayer("Level 1", new Gartatec.GeometryLib.Size2d(20000, 20000)));
                var room = Shape.Factory.CreateRoom(new Gartatec.GeometryLib.Polygon2d(new Gartatec.GeometryLib.Rect2d(0, 3000, 4000, 0)), false);
                model.Layers[0].Rooms.Add(room);
                door.FloorLine = room.Floor.FloorLines.First();
                room.AddWallUnit(door);
                room.IsActive = false;
                region = EstimateTests.Assign(model, room, tile);
                model.CommandMgr.Commit(false);
            }
            var paint = new Android.Graphics.Paint();

            new Gartatec.Fep.Drawing.DoorDrawer().DrawLinearAssignment(new Android.Graphics.Canvas(Android.Graphics.Bitmap.CreateBitmap(10, 10,
                Android.Graphics.Bitmap.Config.Argb8888)), new Gartatec.Fep.Views.Coordinate(), door,
                new Gartatec.GeometryLib.Line2d(new Gartatec.GeometryLib.Point2d(0, 0), new Gartatec.GeometryLib.Point2d(900, 0)), region.AreaAssignment, paint);

            Assert.Equal(Gartatec.Fep.Drawing.DrawerManager.DrawScheme.DeactivateAlpha, paint.Alpha);
        }

        // The editor as the scale tool sees it: the model's context and its first floor's coordinate.
        class ScaleToolHost : Gartatec.Fep.Tools.IModelToolHost
        {
            public Gartatec.Fep.ViewModels.ModelContext ModelContext { get; set; }
            public Gartatec.Fep.Views.Coordinate Coordinate => ModelContext.SelectedLayer.Coordinate;
            public Android.Views.View ModelView => null;
            public Android.Views.View DrawingView => null;
            public Gartatec.Fep.Views.ToolView ToolView => null;
            public Android.App.Activity Activity => null;
            public Gartatec.Production.IProductDatabase ProductDatabase => null;
            public void TapShape(IShape shape, Gartatec.GeometryLib.Point2d point) { }
            public void LongPressShape(IShape shape, Gartatec.GeometryLib.Point2d point) { }
            public void HighLightRollCut(ICut cut) { }
            public void LoginForAction(Action action) { }
        }

        [Fact]
        public void ANewBlueprintScaleKeepsThePlanImageCentred()
        {
            // A 200 x 100 pixel plan image on a floor; a 1000 mm line drawn on it is set to 2000 mm (both directions).
            var file = Path.Combine(NewData(), "plan.png");
            using (var bitmap = new SKBitmap(200, 100))
            using (var stream = File.Create(file))
                bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
            // What the app's start sets up: the image's extender, the analytics.
            Gartatec.Fep.Modeling.ShapeExtenderManager.RegisterExtender(typeof(IDrawImage), new Gartatec.Fep.Modeling.ImageExtender());
            Gartatec.Droid.Firebase.FirebaseAnalyticsHelper.Init(null);
            var model = new FepModel();
            var image = Shape.Factory.CreateDrawImage(file, 96, 96);
            using (model.CommandMgr.Start("", false))
            {
                model.Layers.Add(Shape.Factory.CreateLayer("Level 1", new Gartatec.GeometryLib.Size2d(20000, 20000)));
                model.Layers[0].DrawImages.Add(image);
                model.CommandMgr.Commit(false);
            }
            var host = new ScaleToolHost { ModelContext = new Gartatec.Fep.ViewModels.ModelContext(model,
                new Gartatec.GeometryLib.Size2d(1080, 1920), typeof(Gartatec.Fep.ViewModels.LayerContext)) };
            var tool = new Gartatec.Fep.Tools.ToolManager { Host = host }.GetTool(typeof(Gartatec.Fep.Tools.SetBlueprintScaleTool));
            foreach (var (field, value) in new (string, object)[] { ("_drawImage", image),
                ("_startPoint", new Gartatec.GeometryLib.Point2d(0, 0)), ("_endPoint", new Gartatec.GeometryLib.Point2d(1000, 0)) })
                tool.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tool, value);
            var centre = host.Coordinate.DeviceToLogical(Gartatec.Fep.Modeling.ShapeExtenderExtensions.GetCenter(image, host.Coordinate));
            var scale = new Gartatec.GeometryLib.Matrix2d(image.MatrixData).GetUniformScale().Value;

            tool.GetType().GetMethod("SetBlueprintScale", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(tool, new object[] { 2000.0, Gartatec.Fep.App.ScaleDirection.Both });

            var scaled = host.Coordinate.DeviceToLogical(Gartatec.Fep.Modeling.ShapeExtenderExtensions.GetCenter(image, host.Coordinate));
            Assert.Equal(2 * scale, new Gartatec.GeometryLib.Matrix2d(image.MatrixData).GetUniformScale().Value, 6);
            Assert.Equal(centre.X, scaled.X, 0);
            Assert.Equal(centre.Y, scaled.Y, 0);
        }

        [Fact]
        public void ThePlanUnderlayToolsAreRefusedWithoutThePlanImageLicence()
        {
            var screen = Run(NewData(), Phone + "tap addImageView\nscreen\n");

            Assert.Contains("RecyclerView recyclerView 15 items", screen);
            Assert.DoesNotContain("Tool image", screen);
            Assert.DoesNotContain("Tool scale", screen);
            Assert.DoesNotContain("Tool pdf", screen);
        }
    }
}
