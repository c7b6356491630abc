/*
 * Previews and inserts evenly spaced T seams across one cut on the roll layout. A pan hit-tests
 * the layout cut under the finger and rebuilds the seam lines in _seams. Releasing the pan opens a
 * count dialog. Its confirm path rebuilds _seams for the chosen count, chains them into one seam
 * tree and commits that tree inside an undoable command. Draw renders its own dashed preview from
 * SeamTree.CalcEventTSeam, not from _seams. _layoutCut is the shared state: Finish and Clear null
 * it, which stops both drawing and insertion.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Revertible;

///偶数水平割线工具
namespace Gartatec.Fep.Tools
{
    public class CutSheetAddEvenTSeamTool : Tool
    {
        /// <summary>
        /// This is a number of pieces, not seams: the preview uses it, and the dialog treats it as
        /// unchanged. Three pieces need two seams, which matches the default of UpdateSeams.
        /// </summary>
        const int DEFAULT_SEAM_COUNT = 3;

        RollContext RollContext { get { return (Host as IRollToolHost).RollContext; } }
        /// <summary>
        /// Holds one entry per seam, and each entry keeps every scan line found at that seam's
        /// fraction. A non-convex region can give several segments at one fraction.
        /// </summary>
        List<List<Line2dObj>> _seams = new List<List<Line2dObj>>();
        List<ICut> _cuts = new List<ICut>();
        ILayoutCut _layoutCut;

        public CutSheetAddEvenTSeamTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            var point = gestureRecognizer.GetLocation(0).ToPoint2d();
            // Re-hit-tested on every pan event, so the preview follows the finger and becomes null
            // when the finger is off any cut.
            _layoutCut = RollContext.HitTestLayoutCut(point);

            UpdateSeams();

            if (_layoutCut == null || _layoutCut.Roll == null || _layoutCut.Cut == null || _layoutCut.Cut.Model == null)
                return;
            // Skips both the dialog and the refresh when the roll's width minus its used linear
            // length is below twice the cut margin. For example, width 400, used 385 and margin 10
            // leave 15, which is less than 20.
            if ((_layoutCut.Roll.Width - _layoutCut.Roll.GetUsedLinearLength(RollContext.RollResult)) < RollContext.RollResult.LayoutOptions.CutMargin * 2)
                return;

            if (gestureRecognizer.IsDone)
            {
                ShowStepperViewDialog(); 
            }
            else
            {
                RefreshModelView();
            }
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (_layoutCut == null || _layoutCut.Cut == null)
                return;

            var cut = _layoutCut.Cut;

            List<ISeam> seamList = new List<ISeam>();
            ISeam seamRoot;
            // Recomputed on every draw with the fixed count, independent of the count later picked
            // in the dialog.
            SeamTree.CalcEventTSeam(cut, DEFAULT_SEAM_COUNT, out seamRoot, seamList, _cuts);
            if (seamRoot == null)
                return;

            DrawerManager.DrawScheme.SetSeamPaint(Paint);
            Paint.SetPathEffect(DrawScheme.DashSeam);
            Paint.Alpha = 50;

            canvas.Save();
            var reverseMatrix = RollContext.GetRollMatrix(_layoutCut.Roll);
            canvas.Concat(reverseMatrix);
            
            var pos1 = Coordinate.LogicalToDevice(cut.GeoRegion.BoundingRect.TopLeft).ToPoint();
            var pos2 = Coordinate.LogicalToDevice(_layoutCut.GeoRegion.BoundingRect.TopLeft).ToPoint();
            // The seams are built in the cut's own coordinates. Shifting by the device-space gap
            // between the cut's top-left corner and the layout cut's top-left corner lays them
            // onto the cut's place on the roll.
            canvas.Translate(pos2.X - pos1.X, pos2.Y - pos1.Y);

            SeamDrawer.CreateSeamPath(ReusePath, seamRoot, Coordinate);
            canvas.DrawPath(ReusePath, Paint);

            foreach (var seam in seamList)
            {
                SeamDrawer.CreateSeamPath(ReusePath, seam, Coordinate);
                canvas.DrawPath(ReusePath, Paint);
            }

            canvas.Restore();
        }

        public override void Finish()
        {
            base.Finish();

            _layoutCut = null;
        }

        void ShowStepperViewDialog()
        {
            InputCountDialogBuilder.ShowEventTSeamDialog(Host.Activity, 
          (count) =>
			{
			    // The dialog's count is a number of pieces, and the pre-decrement turns it into
			    // seam lines: 5 gives 4 seams at 1/5 to 4/5. For 3, the two seams built by the
			    // last pan are reused.
			    if (count != DEFAULT_SEAM_COUNT)
			    {
			        UpdateSeams(--count);
			    }

			    AddTSeam();

			    Clear();

			    Finish();
			}, 
          () => {
               Finish();
               RefreshModelView();
            });
        }

        void Clear()
        {
            _layoutCut = null;
        }

        protected void UpdateSeams(int _seamCount = 2)
        {
            _seams.Clear();

            if (_layoutCut == null)
                return;

            var cut = _layoutCut.Cut;

            var fixedRegion = GeoApiPoly.ClonePolygonOrRegion(cut.GeoRegion);
            // Rotating by the negative layout direction lets vertical scan lines run across the
            // layout direction. Each resulting line is rotated back afterwards.
            fixedRegion.Rotate(-cut.PlanRegion.LayoutDirection);

            var polyInfo = fixedRegion.PolyInfo;

            for (int i = 0; i < _seamCount; i++)
            {
                var scanLines = new List<Line2dObj>();
                // Seam i is taken at fraction (i+1)/(n+1), so n = 2 gives 1/3 and 2/3, which
                // splits the region into three equal parts.
                GeoApiPoly.GetVerticalScanLines(polyInfo, (double)(i + 1) / (_seamCount + 1), scanLines);
                foreach (var scanLine in scanLines)
                {
                    scanLine.Rotate(cut.PlanRegion.LayoutDirection);
                }

                _seams.Add(scanLines);
            }
        }

        bool AddTSeam()
        {
            if (_layoutCut == null)
                return false;

            var cut = _layoutCut.Cut;
            var newSeam = CreateNewSeam();
            if (newSeam == null)
                return false;

            var model = cut?.Model;
            if (model == null)
                return false;
            // All tree edits run in one command, so Cancel undoes the replacement and the plan
            // update together.
            using (model.CommandMgr.Start("", false))
            {
                var plan = cut.PlanRegion;
                // plan is captured before the replacement and is updated only when
                // ReplaceChildNode reports success.
                if (SeamTree.ReplaceChildNode(cut, newSeam))
                {
                    plan.Update(false);
                }
                // A seam left without a plan region is rolled back, but the method still returns
                // true.
                if (newSeam.PlanRegion == null)
                {
                    model.CommandMgr.Cancel();
                    return true;
                }
                newSeam.PlanRegion.AutoOptimizeSeam = false; // disable optimize as PlanRegion may changed in last cut operation
                model.CommandMgr.Commit(false);
            }

            return true;
        }

        ISeam CreateNewSeam()
        {
            if (_layoutCut == null)
                return null;

            if (_seams.Count == 0)
                return null;

            // The first seam becomes the root, and each following seam hangs off the previous
            // one's LeftChild. This gives a single chain in _seams order.
            var seamRoot = CreateTSeam(_seams[0]);
            if (seamRoot == null)
                return null;

            ISeam prevSeam = seamRoot;

            for (int i = 1; i < _seams.Count; i++)
            {
                var nextSeam = CreateTSeam(_seams[i]);
                prevSeam.LeftChild = nextSeam;
                prevSeam = nextSeam;
            }

            return seamRoot;
        }

        protected ISeam CreateTSeam(List<Line2dObj> seamLines)
        {
            if (seamLines.Count == 0)
                return null;

            // Exposes the Line2dObj list as Line2dAbs items for the factory. An empty list yields
            // no seam.
            var listConverter = new ListConverter<Line2dAbs, Line2dObj>(seamLines, false);      
            IEnumerable<Line2dAbs> e = listConverter;
            return FepShapeFactory.Instance.CreateSeam(SeamType.TSeam, e);
        }
    }
}
