/*
 * Builds the drag handles for a shape, each paired with an executer that turns a drag offset into
 * an edit of that shape. Lines get one handle per endpoint, rectangles one per corner, and any
 * other shape gets null. An executer's Start records positions when a drag begins, and Execute
 * applies the whole offset since then. Start must therefore run before Execute, and offsets are
 * measured from the drag start rather than summed step by step.
 */
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs
{
    public static class HandleProvider
    {
        public static IHandle[] CreateHandles(this IShape shape)
        {
            switch (shape)
            {
                // A switch takes the first matching case, so a shape that matches both ILine and
                // Rectangle gets endpoint handles.
                case ILine line:
                    return CreateHandles(line);
                case Rectangle rect:
                    return CreateHandles(rect);
                default:
                    return null;
            }
        }

        private static IHandle[] CreateHandles(ILine line)
        {
            return new IHandle[]
            {
                CreateLineHandle(line, l => l.P1, (l, p) => l.P1 = p),
                CreateLineHandle(line, l => l.P2, (l, p) => l.P2 = p),
            };
        }

        private static IHandle[] CreateHandles(Rectangle rect)
        {
            // Each corner handle is given the opposite corner as its anchor, so dragging the
            // left-top corner keeps the right-bottom corner fixed.
            return new IHandle[]
            {
                CreateRectHandle(rect, r => r.Rect.LeftTop, r => r.Rect.RightBottom),
                CreateRectHandle(rect, r => r.Rect.LeftBottom, r => r.Rect.RightTop),
                CreateRectHandle(rect, r => r.Rect.RightBottom, r => r.Rect.LeftTop),
                CreateRectHandle(rect, r => r.Rect.RightTop, r => r.Rect.LeftBottom),
            };
        }

        private static IHandle[] CreateHandles(Scribble scribble)
        {
            return new IHandle[]
            {
                new CircleHandle<Scribble>(scribble, s => s.Points.Last(), null)
            };
        }

        private static IHandle CreateLineHandle
        (ILine line, System.Func<ILine, Vector2> locationProvider, System.Action<ILine, Vector2> action)
        {
            var executer = new LineVertexHandleExecuter(action);
            return new CircleHandle<ILine>(line, locationProvider, executer);
        }
        private static IHandle CreateRectHandle
        (Rectangle rect, System.Func<Rectangle, Vector2> locationProvider, System.Func<Rectangle, Vector2> anchorProvider)
        {
            var executer = new RectVertexHandleExecuter(anchorProvider);
            return new CircleHandle<Rectangle>(rect, locationProvider, executer);
        }
        internal class LineVertexHandleExecuter : IHandleExecuter
        {
            public Vector2 Location { get; private set; }
            public System.Action<ILine, Vector2> Action { get; private set; }
            public LineVertexHandleExecuter(System.Action<ILine, Vector2> action)
            {
                Action = action;
            }
            public void Start(IHandle handle)
            {
                Location = handle.Location;
            }

            public void Execute(IHandle handle, Vector2 offset)
            {
                var line = handle.Target as ILine;
                // Adds the whole offset to the location saved in Start. For example, a start of
                // (10,10) with an offset of (5,-2) sets the endpoint to (15,8).
                Action(line, Location + offset);
            }
        }

        internal class RectVertexHandleExecuter : IHandleExecuter
        {
            Vector2 _p1, _p2;
            System.Func<Rectangle, Vector2> _anchorProvider;
            public RectVertexHandleExecuter(System.Func<Rectangle, Vector2> anchorProvider)
            {
                _anchorProvider = anchorProvider;
            }
            public void Start(IHandle handle)
            {
                // Both the dragged corner and its fixed anchor are captured once here, and every
                // Execute rebuilds the rectangle from these snapshots.
                _p1 = handle.Location;
                _p2 = _anchorProvider(handle.Target as Rectangle);
            }

            /// <summary>
            /// For example, an anchor of (100,100), a corner start of (0,0) and an offset of
            /// (20,30) rebuild the rectangle from the points (100,100) and (20,30).
            /// </summary>
            public void Execute(IHandle handle, Vector2 offset)
            {
                (handle.Target as Rectangle).Rect = Rect.FromPoints(_p2, _p1 + offset);
            }
        }

    }
}
