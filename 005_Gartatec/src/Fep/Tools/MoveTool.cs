/*
 * Moves a set of shapes by dragging. Enter stores the shapes, DoDraw paints them faded and shifted
 * by the drag delta, and Commit applies the delta in one command once both drag points exist. An
 * annotation inside an annotation area is moved only if its anchor points stay inside the area's
 * polygon; otherwise it is removed from the area. Other annotations and top-level shapes are
 * simply offset.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Tools
{
    public class MoveTool : DragDropTool
    {
        public MoveTool(ToolManager toolManager) : base(toolManager)
        {
        }
        protected IEnumerable<IShape> _shapes;
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            if (args.Length == 0)
            {
                throw new System.ArgumentException(nameof(args));
            }
            // args itself must be an IShape sequence. An IShape[] passed to the params parameter
            // becomes args directly through array covariance and passes; separate shape arguments
            // are wrapped in an object[] and fail.
            if (!(args is IEnumerable<IShape>))
            {
                throw new System.ArgumentException(nameof(args));
            }
            _shapes = args as IEnumerable<IShape>;
        }
        protected override void DoDraw(Canvas canvas)
        {
            // Assumes a drag has started: _startPoint and _endPoint are read without checks.
            var pt1 = LogicalToDevice(_startPoint.Value);
            var pt2 = LogicalToDevice(_endPoint.Value);
            canvas.Save();
            DrawerManager.DrawScheme.Alpha = 51;
            // The device-space delta of the two points shifts the shapes' preview without changing
            // them.
            canvas.Translate((float)(pt2.X - pt1.X), (float)(pt2.Y - pt1.Y));
            _shapes.Draw(canvas, Coordinate);
            DrawerManager.DrawScheme.RestoreAlpha();
            canvas.Restore();
        }

       
        protected override void Commit()
        {
            // A drag without both points leaves the model unchanged.
            if (_startPoint.HasValue && _endPoint.HasValue)
            {
                Move();
            }
        }
        protected virtual void Move()
        {
            using (CommandManager.Start())
            {
                var offset = _endPoint.Value - _startPoint.Value;
                foreach (var shape in _shapes)
                {
                    var annotation = shape as IAnnotation;
                    if (annotation != null)
                    {
                        var area = shape.Parent as IAnnotationArea;
                        if (area != null)
                        {
                            var polygon = area.GeoRegion;
                            var note = shape as IArrowBorder;
                            if (note != null)
                            {
                                // The note stays only if both its arrow and label, moved by the
                                // offset, give Contains results of at least 1; otherwise it is
                                // taken out of the area and skipped.
                                if (polygon.Contains(note.ArrowPosition + offset) < 1 || polygon.Contains(note.LabelPosition + offset) < 1)
                                {
                                    Shape.RemoveAnnotationFromParent(annotation);
                                    area.UpdateAnnotations();
                                    continue;
                                }
                            }
                            var dimensioning = shape as IDimensioning;
                            if (dimensioning != null)
                            {
                                // Same rule for dimensionings, applied to both end points.
                                if (polygon.Contains(dimensioning.From + offset) < 1 || polygon.Contains(dimensioning.To + offset) < 1)
                                {
                                    Shape.RemoveAnnotationFromParent(annotation);
                                    area.UpdateAnnotations();
                                    continue;
                                }
                            }
                            var polyline = shape as IPolyLine;
                            if (polyline != null)
                            {
                                annotation.Offset(offset);
                                // Polylines are validated after being offset.
                                Shape.ValidatePolyLine(polyline);
                            }
                            else
                            {
                                annotation.Offset(offset);
                            }
                            // The area is refreshed after each annotation it keeps.
                            area.UpdateAnnotations();
                            continue;
                        }
                        else
                        {
                            // An annotation whose parent is not an annotation area is moved
                            // without any bounds check.
                            annotation.Offset(offset);
                        }
                    }
                    else
                    {
                        var s = shape as ITopLevelShape;
                        if (s != null)
                        {
                            s.Offset(offset);
                        }
                    }
                }
                CommandManager.Commit();
            }
        }
    }
}
