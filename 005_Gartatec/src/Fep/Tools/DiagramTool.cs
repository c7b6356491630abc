/*
 * Base for tools that work on the selected model's diagram. It reaches the host, model context,
 * selected layer and command manager through chained lookups, and supplies shared redraw, deselect
 * and finish handling. Pinch and two-finger pan gestures are handed to a pushed zoom or pan tool.
 */
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.GeometryLib;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools
{
    public abstract class DiagramTool : Tool
    {
        public IModelToolHost ModelToolHost
        {
            // The as-cast gives null when Host does not implement IModelToolHost, and the
            // properties below then throw on access.
            get { return Host as IModelToolHost; }
        }

        protected ModelContext ModelContext
        {
            get { return ModelToolHost.ModelContext; }
        }

        protected IFepModel FepModel
        {
            get { return ModelContext.Model as IFepModel; }
        }

        protected LayerContext LayerContext
        {
            get { return ModelContext.SelectedLayer; }
        }

        protected CommandManager CommandManager
        {
            get { return ModelContext.Model.CommandMgr; }
        }

        protected DiagramTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected void RefreshToolView()
        {
            ModelToolHost.ToolView.Invalidate();
        }

        protected void RefreshDrawingView()
        {
            ModelToolHost.DrawingView.Invalidate();
        }

        protected void ReturnSelectTool()
        {
            ToolManager.Select(typeof(SelectTool));
        }

        public override void Finish()
        {
            // When TryRestoreState reports true the tool stops here; otherwise control goes back
            // to the select tool.
            if (TryRestoreState())
            {
                return;
            }

            TryReturnSelectTool();
        }

        public bool TryReturnSelectTool()
        {
            // Always reports true after selecting the select tool.
            ReturnSelectTool();
            return true;
        }

        public override void Enter(params object[] args)
        {
        }

        public override void Pinch(PinchGestureRecognizer gestureRecognizer)
        {
            // Only the Changed state pushes the zoom tool; the same recognizer then goes to the
            // current tool's Pinch.
            if (gestureRecognizer.State == GestureRecognizerState.Changed)
            {
                ToolManager.Push(typeof(ZoomTool));
                ToolManager.CurrentTool.Pinch(gestureRecognizer);
            }
        }

        public override void DoublePan(PanGestureRecognizer gestureRecognizer)
        {
            // Runs for every gesture state and forwards the two-finger gesture to the current
            // tool's single-finger Pan.
            ToolManager.Push(typeof(PanTool));
            ToolManager.CurrentTool.Pan(gestureRecognizer);
        }

        protected bool InsideToolView(Point2d devicePoint)
        {
            var toolView = ModelToolHost.ToolView;
            // Bounds are exclusive: with a width of 800, X = 0 or X = 800 counts as outside and X
            // = 799.5 as inside.
            return devicePoint.X > 0 && devicePoint.X < toolView.Width
                && devicePoint.Y > 0 && devicePoint.Y < toolView.Height;
        }

        protected void DeselectShape()
        {
            // Clears the view's tapped shape first, then the layer's selection.
            ModelToolHost.ToolView.UnSelectTapShape();
            LayerContext.Clear();
        }
    }
}
