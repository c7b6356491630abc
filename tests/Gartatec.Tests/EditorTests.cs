using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;

namespace Gartatec.Tests
{
    // The drawing editor (005 Fep/Tools, Fep/Views): tools driven by touches on the editor's views.
    [Collection("Android host")]
    public class EditorTests
    {
        // The diagram screen's part the tools reach: the editor layout, a model and no action bar.
        class EditorActivity : Activity, IDiscreteToolHost
        {
            public ModelContext ModelContext { get; set; }
            public ToolView ToolView { get; private set; }
            public View ModelView { get; private set; }
            public View DrawingView { get; private set; }
            public Coordinate Coordinate => ModelContext.SelectedLayer.Coordinate;
            public Activity Activity => this;
            public IProductDatabase ProductDatabase => null;
            public KeyboardPopupWindow KeyboardWindow { get; set; }
            public int? CurrentContextMenuId { get; set; }
            public AndroidX.AppCompat.View.ActionMode ToolActionMode => null;

            protected override void OnCreate(Android.OS.Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_diagram);
                ToolView = FindViewById<ToolView>(Resource.Id.tool_view);
                ModelView = FindViewById(Resource.Id.model_view);
                DrawingView = FindViewById(Resource.Id.drawing_view);
            }

            public void StartActionMode() { }
            public void FinishActionMode() { }
            public void LoginForAction(Action action) => action();
            public void TapShape(IShape shape, Point2d point) { }
            public void LongPressShape(IShape shape, Point2d point) { }
            public void HighLightRollCut(ICut cut) { }
        }

        static EditorActivity Open(ToolManager tools)
        {
            FepShape.Initialize(null);
            LayerContext.SelectionController = new ValvoLio.Models.M2LayerSelectionController();
            var host = (EditorActivity)ActivityThread.Launch(new Intent(null, typeof(EditorActivity)));
            Droid.Firebase.FirebaseAnalyticsHelper.Init(host);
            host.ModelContext = new ModelContext(Shape.Factory.CreateModel(), new Size2d(0, 0), typeof(LayerContext));
            tools.Host = host;
            host.ToolView.ToolManager = tools;
            return host;
        }

        static void Drag(params string[] touches)
        {
            foreach (var touch in touches)
                Host.Commands.Run("touch tool_view " + touch, TextWriter.Null);
        }

        // With the room label entry off, as the settings screen sets it, the room is added at once.
        static IRoom DrawRoom(ToolManager tools, IModel model)
        {
            bool labelEntry = ValvoLio.Setting.Setting.IsShowRoomLabelEntry;
            ValvoLio.Setting.Setting.IsShowRoomLabelEntry = false;
            try
            {
                tools.Select(typeof(AddRectangleRoomTool));
                // The pan starts at the first move past the slop and ends where the finger lifts:
                // 200 by 100 pixels, 25 logical units a pixel at scale 1.
                Drag("down 100 100", "move 140 140", "move 250 200", "move 340 240", "up 340 240");
                return model.Layers[0].Rooms.Single();
            }
            finally
            {
                ValvoLio.Setting.Setting.IsShowRoomLabelEntry = labelEntry;
            }
        }

        [Fact]
        public void DraggingWithTheRectangleRoomToolAddsARoomOfTheDraggedSize()
        {
            var tools = new ToolManager();
            var host = Open(tools);
            var bounds = DrawRoom(tools, host.ModelContext.Model).Floor.GeoRegion.BoundingRect;
            Assert.Equal(5000, bounds.Width, 6);
            Assert.Equal(2500, bounds.Height, 6);
            host.Finish();
            ActivityThread.RunPending();
        }

        [Fact]
        public void DraggingARoomWithTheSelectToolMovesItAndReturnsToSelecting()
        {
            var tools = new ToolManager();
            var host = Open(tools);
            var room = DrawRoom(tools, host.ModelContext.Model);
            var before = room.Floor.GeoRegion.BoundingRect;

            tools.Select(typeof(SelectTool));
            // The select tool pushes the move tool for the room under the finger; lifting it
            // finishes the move and restores the select tool.
            Drag("down 200 180", "move 230 180", "move 260 180", "up 260 180");

            Assert.IsType<SelectTool>(tools.CurrentTool);
            Assert.False(tools.IsToolPushed);
            var after = room.Floor.GeoRegion.BoundingRect;
            Assert.Equal(before.Left + 60 * 25, after.Left, 6);
            Assert.Equal(before.Width, after.Width, 6);
            host.Finish();
            ActivityThread.RunPending();
        }
    }
}
