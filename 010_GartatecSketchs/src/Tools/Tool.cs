/*
 * Base class for sketch tools driven by gestures through a ToolManager. The public gesture methods
 * (Tap, Pan, DoubleTap) first run shared behaviour: they end an active IEditable edit, select or
 * hit-test shapes, and push move, vertex or edit tools. Only what is left falls through to the
 * protected Do* hooks that subclasses override. Finish ends editing, runs Commit to execute the
 * command from CreateCommand, and pops back to the previous tool. Gesture points arrive in view
 * space, and LocationInSketch maps them through the inverse sketch transform. Static hooks let the
 * host filter movable and hit-testable shapes, log creation and choose the move tool.
 */
using System;
using System.Linq;
using System.Numerics;
using SkiaSharp;
using Gartatec.Sketchs.Gestures;
using Gartatec.Sketchs.Skia;
using Gartatec.Commands;

namespace Gartatec.Sketchs.Tools
{
    public abstract class Tool : ITool
    {
        public static Func<IShape, object> PostCreateShape;
        /// <summary>
        /// A host-supplied filter for which shapes may be dragged; while it is unset, every shape
        /// may move.
        /// </summary>
        public static Func<IShape, bool> MovePredicate;
        /// <summary>
        /// Passed to Sketch.HitTest for every hit test made by these tools.
        /// </summary>
        public static Func<IShape, bool> HitTestPredicate;
        public static Action<string, System.Collections.Generic.Dictionary<object, object>> Logger { get; set; }
        /// <summary>
        /// When set, this chooses the tool type pushed to drag a hit shape; when it is null,
        /// MoveTool is used.
        /// </summary>
        public static Func<IShape, Type>? MoveToolProvider { get; set; }

        /// <summary>
        /// The start point is stored on the ToolManager rather than on the tool, so every tool of
        /// the same manager shares it. ToolManager.TouchBegin sets it and Clear resets it.
        /// </summary>
        protected Vector2? StartPointInView { get => ToolManager.StartPointInView; set => ToolManager.StartPointInView = value; }
        /// <summary>
        /// Gives the start point in sketch coordinates under the current sketch transform, or null
        /// before a touch begins and after Clear.
        /// </summary>
        protected Vector2? StartPoint => StartPointInView is Vector2 vc ? LocationInSketch(vc) : default;

        protected ToolManager ToolManager { get; private set; }
        /// <summary>
        /// The manager's host must be an ISketchToolHost, since the as cast gives null otherwise.
        /// Sketch, CommandManager and Enviroments all read through this property.
        /// </summary>
        protected ISketchToolHost Host => ToolManager.Host as ISketchToolHost;
        protected Sketch Sketch => Host.Sketch;
        protected CommandManager CommandManager => Host.CommandManager;
        protected SketchEnviroments Enviroments => Host.Enviroments;

        /// <summary>
        /// Commit calls CreateCommand only when this is true.
        /// </summary>
        protected abstract bool CanCommit { get; }

        protected void Refresh() => Host.Refresh();

        protected Tool(ToolManager toolManager)
        {
            ToolManager = toolManager;
        }

        #region ITool

        /// <summary>
        /// Previews are drawn in sketch coordinates by wrapping DoDraw in the sketch transform,
        /// using the same pattern as DrawShape.
        /// </summary>
        public virtual void Draw(SKCanvas canvas)
        {
            if (Sketch.Transform.IsIdentity)
            {
                DoDraw(canvas);
            }
            else
            {
                canvas.Save();
                var matrix = Sketch.Transform.ToSKMatrix();
                canvas.Concat(ref matrix);
                DoDraw(canvas);
                canvas.Restore();
            }
        }

        protected virtual void DoDraw(SKCanvas canvas)
        {

        }

        public void Tap(Vector2 point)
        {
            // A tap while editing only ends the edit.
            if (this is IEditable editable && editable.IsEditing)
            {
                // end the editting
                editable.EndEdit();
                return;
            }

            var shape = SelectShape(point);
            // Tapping a shape selects it and finishes this tool, which commits its work and
            // returns to the previous tool. A miss clears any selection and reaches DoTap.
            if (shape != null)
            {
                Finish();
                return;
            }

            DoTap(point);
        }

        protected virtual void DoTap(Vector2 point)
        {

        }

        public void Pan(Vector2 point, GestureRecognizerState state)
        {
            // Shared handling runs only when a pan begins; the other states go straight to DoPan.
            if (state == GestureRecognizerState.Began)
            {
                if (this is IEditable editable && editable.IsEditing)
                {
                    // end the editting
                    editable.EndEdit();
                    return;
                }

                // Handles take priority over shapes. If either check pushes a tool, the Began
                // state is forwarded to the now-current tool's DoPan so that it starts from this
                // same gesture, and this tool's own DoPan is skipped.
                if (TryPanHandle() || TryMoveShape())
                {
                    (ToolManager.CurrentTool as Tool)?.DoPan(point, state);
                    return;
                }
            }

            DoPan(point, state);
        }

        protected virtual void DoPan(Vector2 point, GestureRecognizerState state)
        {
        }

        private bool TryPanHandle()
        {
            // The decision uses the stored start point rather than the pan's current point.
            if (StartPointInView is Vector2 point && Sketch.HitTestHandle(point) is IHandle handle)
            {
                // The handle is started before the vertex tool is pushed, and the handle becomes
                // that tool's Start argument. Dimension targets get a dedicated vertex tool.
                handle.Start();
                if(handle.Target is Dimension)
                {
                    ToolManager.Push(typeof(MoveDimensionVertexTool), handle);
                }
                else
                {
                    ToolManager.Push(typeof(MoveVertexTool), handle);
                }
                return true;
            }

            return false;
        }

        private bool TryMoveShape()
        {
            if (StartPointInView is Vector2 point)
            {
                var shape = HitTest(point);
                // A miss, or a hit that MovePredicate rejects, clears the selection, redraws and
                // returns false, so the pan falls through to DoPan.
                if (shape != null && CanMove(shape))
                {
                    if (MoveToolProvider is null)
                    {
                        ToolManager.Push(typeof(MoveTool), shape);
                    }
                    else
                    {
                        // ToolManager.Push creates the returned type with the manager as its
                        // constructor argument.
                        var type = MoveToolProvider.Invoke(shape);
                        ToolManager.Push(type, shape);
                    }
                    return true;
                }
                else
                {
                    Sketch.ClearSelection();
                    Refresh();
                }
            }
            return false;
        }

        public virtual void Pinch(Vector2 point)
        {
        }

        public virtual void Rotate(Vector2 point, GestureRecognizerState state, float rotation)
        {
        }

        #endregion

        #region IDoubleTapRecognizerDelegate

        public virtual void DoubleTap(Vector2 point)
        {
            // Double-tapping a Text or Dimension selects it and pushes its edit tool with the
            // shape as the argument. Anything else, including a miss, goes to DoDoubleTap.
            var shape = SelectShape(point);
            if (shape is Text)
            {
                ToolManager.Push(AddTextTool.EditTextTool, shape);
                return;
            }
            else if (shape is Dimension)
            {
                ToolManager.Push(AddDimensionTool.EditDimensionTool, shape);
                return;
            }

            DoDoubleTap(point);
        }

        protected virtual void DoDoubleTap(Vector2 point)
        {
        }

        #endregion

        #region IDoublePanRecognizerDelegate

        public virtual void DoublePan(Vector2 point, GestureRecognizerState state)
        {
        }

        #endregion

        #region IToolDelegate

        public virtual void Start(params object[] args)
        {
        }

        /// <summary>
        /// The edit ends before Commit, so Commit sees the edited state. RestoreState then returns
        /// to the tool below on the stack, or leaves the current tool in place when the stack is
        /// empty.
        /// </summary>
        public virtual void Finish()
        {
            if (this is IEditable editable && editable.IsEditing)
            {
                editable.EndEdit();
            }

            Commit();
            ToolManager.RestoreState();
        }

        /// <summary>
        /// Overrides should call base so that the shared start point is reset.
        /// </summary>
        protected virtual void Clear()
        {
            StartPointInView = null;
        }
        
        #endregion

        protected void Commit()
        {
            // A null command from CreateCommand is skipped. Clear runs either way, so the start
            // point is reset after every commit attempt.
            if (CanCommit)
            {
                var command = CreateCommand();
                if (command != null)
                    CommandManager.Execute(command);
            }

            Clear();
        }

        protected virtual Command CreateCommand() => default;

        public void TouchBegin(Vector2 point)
        {

        }

        public bool CanMove(IShape shape)
        {
            return MovePredicate?.Invoke(shape) ?? true;
        }

        public Vector2 LocationInSketch(Vector2 point)
        {
            // Inverts the sketch transform to map a view point into sketch space. With a sketch
            // zoom of 2 and no offset, view (100,50) becomes sketch (50,25).
            if (Sketch.Transform.IsIdentity)
            {
                return point;
            }
            else
            {
                return Matrix32Extensions.TransformPoint(Matrix32Extensions.Invert(Sketch.Transform), point);
            }
        }

        protected Vector2 LocationInView(Vector2 point)
        {
            // The reverse of LocationInSketch: it applies the sketch transform directly.
            return Matrix32Extensions.TransformPoint(Sketch.Transform, point);
        }
        
        protected Rect RectInView(Rect rect)
        {
            return Matrix32Extensions.TransformRect(Sketch.Transform, rect);
        }

        protected Command CreateAddShapeCommand(IShape shape)
        {
            // Reports the shape's runtime type name to the optional Logger under add_sketch_object
            // before building the command.
            var dic = new System.Collections.Generic.Dictionary<object, object>
            {
                ["type"] = shape.GetType().Name
            };
            Logger?.Invoke("add_sketch_object", dic);
            // The command pairs Sketch.AddShape and Sketch.RemoveShape for this shape, and its Tag
            // records the shape together with a Create marker.
            return new Command<IShape>(shape, Sketch.AddShape, Sketch.RemoveShape)
            {
                Tag = Tuple.Create(shape, OperationType.Create)
            };
        }

        protected Command CreateUpdateShapeCommand(Command command, IShape shape)
        {
            // Changes and returns the same command instance, replacing any existing Tag.
            command.Tag = Tuple.Create(shape, OperationType.Update);
            return command;
        }

        /// <summary>
        /// A hit replaces the whole selection with just that shape and redraws. A miss clears and
        /// redraws only when something was selected. The hit shape, or null, is returned.
        /// </summary>
        IShape SelectShape(Vector2 point)
        {
            var shape = HitTest(point);
            if (shape != null)
            {
                Sketch.ClearSelection();
                Sketch.SelectShape(shape);
                Refresh();
            }
            else if (Sketch.Selection.Any())
            {
                Sketch.ClearSelection();
                Refresh();
            }
            return shape;
        }

        protected IShape? HitTest(Vector2 point)
        {
            return Sketch.HitTest(point, HitTestPredicate);
        }
    }
}
