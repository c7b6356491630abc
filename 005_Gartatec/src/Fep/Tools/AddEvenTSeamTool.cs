/*
 * Splits a seam-tree cut with evenly spaced T-seams. While panning, it hit-tests the cut under the
 * finger, and Draw previews the seams SeamTree.CalcEventTSeam gives for three pieces. Releasing
 * over a cut opens a dialog that asks for a count. Confirming computes the seams for that count
 * and puts the new seam in the cut's place in the seam tree, inside one command. Confirming and
 * cancelling both clear the cut and finish the tool.
 */
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;

namespace Gartatec.Fep.Tools
{
    public class AddEvenTSeamTool : DiagramTool
    {
        /// <summary>
        /// Piece count used only for the preview, before the user picks a count.
        /// </summary>
        private const int DEFAULT_SEAM_COUNT = 3;

        private ICut _cut;

        public AddEvenTSeamTool(ToolManager toolManager)
            : base(toolManager)
        {
            // Dashed seam paint with alpha 50 out of 255 marks the preview as not yet applied.
            DrawerManager.DrawScheme.SetSeamPaint(Paint);
            Paint.SetPathEffect(DrawScheme.DashSeam);
            Paint.Alpha = 50;
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            if (_cut == null)
            {
                return;
            }

            ISeam newSeam;
            var subSeamList = new System.Collections.Generic.List<ISeam>();
            var tempCut = new System.Collections.Generic.List<ICut>();
            // Recomputed on every draw from the cut under the finger; a null seam means this cut
            // gives no split, and nothing is drawn.
            SeamTree.CalcEventTSeam(_cut, DEFAULT_SEAM_COUNT, out newSeam, subSeamList, tempCut);
            if (newSeam == null)
            {
                return;
            }

            canvas.Save();
            SeamDrawer.CreateSeamPath(ReusePath, newSeam, Coordinate);
            canvas.DrawPath(ReusePath, Paint);
            // The sub-seams returned with the main seam are drawn with the same reused path and
            // paint.
            foreach (ISeam seam in subSeamList)
            {
                SeamDrawer.CreateSeamPath(ReusePath, seam, Coordinate);
                canvas.DrawPath(ReusePath, Paint);
            }
            canvas.Restore();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            var point = DeviceToLogical(gestureRecognizer.GetLocation(0).ToPoint2d());
            _cut = LayerContext.HitTestCut(point);
            // Releasing away from any cut only redraws, which leaves the tool active for another
            // try.
            if (gestureRecognizer.IsDone && _cut != null)
            {
                ShowStepperViewDialog();
            }
            else
            {
                RefreshToolView();
            }
        }

        private void ShowStepperViewDialog()
        {
            Dialogs.InputCountDialogBuilder.ShowEventTSeamDialog(Host.Activity, count =>
            {
                AddEvenTSeam(count);
                Clear();
                Finish();
            }, () =>
            {
                Clear();
                Finish();
                RefreshToolView();
            });
        }

        private void AddEvenTSeam(int count)
        {
            var subSeams = new System.Collections.Generic.List<ISeam>();
            var tempCut = new System.Collections.Generic.List<ICut>();
            ISeam seam;
            SeamTree.CalcEventTSeam(_cut, count, out seam, subSeams, tempCut);
            if (seam == null)
            {
                return;
            }

            using (var dis = CommandManager.Start("", false))
            {
                // The new seam takes the cut's slot: the tree root if the cut has no parent seam,
                // otherwise the parent's left or right child, whichever one the cut occupied.
                if (_cut.ParentSeam == null)
                {
                    _cut.PlanRegion.SeamTreeRoot = seam;
                }
                else if (((ISeamTreeNode)_cut.ParentSeam).LeftChild == _cut)
                {
                    ((ISeamTreeNode)_cut.ParentSeam).LeftChild = seam;
                }
                else
                {
                    ((ISeamTreeNode)_cut.ParentSeam).RightChild = seam;
                }
                ((IDelayUpdate)_cut.PlanRegion).Update(false);
                CommandManager.Commit(false);
                // The event is logged inside the command block, after the commit.
                FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject, FirebaseContent.EvenTSeam, FirebaseMethod.Tool);
            }
        }

        private void Clear()
        {
            _cut = null;
        }
    }
}
