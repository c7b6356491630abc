/*
 * Previews and inserts evenly spaced T seams across a cut. Pan hit-tests the cut under the finger
 * and fills _seams with a two-seam preview, which Draw renders dashed. When the gesture ends, a
 * count dialog either rebuilds the seams at the chosen count and inserts them as one chained seam
 * inside a command transaction, or cancels. The shared cut field is the target throughout, and
 * setting it to null stops both drawing and insertion.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Tools
{
    public class DiscreateAddEvenTSeamTool : DiscreteTool
    {
        /// <summary>
        /// Cut hit under the last pan point; null means no target, so Draw shows no seams and
        /// AddTSeam returns false.
        /// </summary>
        private ICut cut = null;

        /// <summary>
        /// One inner list per seam position, because one scan fraction can yield several line
        /// pieces.
        /// </summary>
        private List<List<Line2dObj>> _seams = new List<List<Line2dObj>>();

        public DiscreateAddEvenTSeamTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (cut is null) return;

            canvas.Save();

            DrawerManager.DrawScheme.SetSeamPaint(Paint);
            Paint.SetPathEffect(DrawScheme.DashSeam);
            Paint.Alpha = 50;

            foreach (List<Line2dObj> list in _seams)
            {
                foreach (Line2dObj line in list)
                {
                    DrawHelper.DrawLine(canvas, line, Coordinate, Paint);
                }
            }

            canvas.Restore();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            var point = GetLogicalPoint(gestureRecognizer);
            cut = LayerContext.HitTestCut(point);

            // The preview always shows two seams, at 1/3 and 2/3 across the cut.
            UpdateSeams(2);

            if (gestureRecognizer.IsDone)
            {
                ShowStepperViewDialog();
            }
            RefreshToolView();
        }

        private void ShowStepperViewDialog()
        {
            InputCountDialogBuilder.ShowEventTSeamDialog(Host.Activity, i => {
                // The dialog value is decremented to get the seam count. A value of 3 already
                // matches the two-seam preview, so only other values rebuild; for example, 5 gives
                // 4 seams.
                if (i != 3)
                    UpdateSeams(--i);
                AddTSeam();
                Clear();
            }, () => {
                Clear();
                RefreshToolView();
            });
        }

        private void Clear()
        {
            cut = null;
        }

        protected void UpdateSeams(int _seamCount = 2)
        {
            _seams.Clear();

            if (cut is null) return;

            // The clone is rotated by minus the layout direction so vertical scan lines run along
            // the layout, and each line found is rotated back. Fraction (i+1)/(count+1) spaces the
            // seams evenly; for example, count 3 gives 1/4, 1/2 and 3/4.
            var clone = GeoApiPoly.ClonePolygonOrRegion(cut.GeoRegion);
            ((Geo2dObj)clone).Rotate(-cut.PlanRegion.LayoutDirection);

            var info = clone.PolyInfo;
            for (int i = 0; i < _seamCount; ++i)
            {
                List<Line2dObj> lines = new List<Line2dObj>();
                GeoApiPoly.GetVerticalScanLines(info, ((double)(i + 1) / (_seamCount + 1)), lines);
                foreach (var line in lines)
                {
                    ((Geo2dObj)line).Rotate(cut.PlanRegion.LayoutDirection);
                }
                _seams.Add(lines);
            }
        }

        private bool AddTSeam()
        {
            if (cut is null) return false;

            ISeam seam = CreateNewSeam();
            if (seam is null) return false;

            IModel model = cut?.Model;
            if (model is null) return false;

            using (var commandDisposer = model.CommandMgr.Start())
            {
                var oldPlanRegion = cut.PlanRegion;
                // The old plan region is captured before the replacement and is updated only if
                // the seam actually took the cut's place in the tree.
                if (SeamTree.ReplaceChildNode(cut, seam))
                {
                    oldPlanRegion.Update(false);
                }

                // Without a plan region the seam is not kept, so the whole transaction is
                // cancelled; the method still returns true in that case.
                if (seam.PlanRegion is null)
                {
                    model.CommandMgr.Cancel();
                }
                else
                {
                    seam.PlanRegion.AutoOptimizeSeam = false;
                    model.CommandMgr.Commit(false);
                    WrapModelCommand();
                }
            }

            cut = null;

            return true;
        }

        private ISeam CreateNewSeam()
        {
            if (cut is null) return null;
            if (_seams.Count == 0) return null;

            var baseSeam = CreateTSeam(_seams[0]);
            if (baseSeam is null) return null;

            var currSeam = baseSeam;

            // Seams chain through LeftChild in scan order, and the first position with no lines
            // ends the chain while keeping the seams already linked.
            for (int i = 1; i < _seams.Count; ++i)
            {
                var newSeam = CreateTSeam(_seams[i]);
                if (newSeam is null) break;
                currSeam.LeftChild = newSeam;
                currSeam = newSeam;
            }
            return baseSeam;
        }

        protected ISeam CreateTSeam(List<Line2dObj> seamLines)
        {
            if (seamLines.Count == 0) return null;

            // Wraps the lines as Line2dAbs entries for the factory.
            ListConverter<Line2dAbs, Line2dObj> points = new ListConverter<Line2dAbs, Line2dObj>(seamLines);
            return FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, points);
        }
    }
}
