/*
 * Previews and adds evenly spaced T seams on the cut under a pan. Each pan event hit-tests the cut
 * at the finger. Draw previews the seams CalcEventTSeam builds for three seams, in faint dashed
 * paint. When the pan ends over a cut, a count dialog opens; confirming builds and attaches seams
 * for the chosen count, and either choice clears the selected cut.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools {
	public class PadAddEvenTSeamTool : DiscreteTool {
		private const int DEFAULT_SEAM_COUNT = 3;
		ICut _cut;
		private Point2d _currentPoint;
		public PadAddEvenTSeamTool( ToolManager toolManager ) : base( toolManager ) { }

		public override void Draw( global::Android.Graphics.Canvas canvas ) {
			base.Draw( canvas );
			DrawerManager.DrawScheme.SetSeamPaint( Paint );
			Paint.SetPathEffect( DrawScheme.DashSeam );
			// Alpha 50 out of 255 makes the preview faint. The preview is recomputed on every
			// draw, and nothing is cached.
			Paint.Alpha = 50;
			if (_cut == null) return;
			ISeam seam;
			var seams = new List<ISeam>();
			var cuts = new List<ICut>();
			SeamTree.CalcEventTSeam( _cut, DEFAULT_SEAM_COUNT, out seam, seams, cuts );
			if ( seam == null ) return;
			canvas.Save();
			SeamDrawer.CreateSeamPath( ReusePath, seam, Coordinate );
			canvas.DrawPath( ReusePath, Paint );
			foreach ( var s in seams ) {
				SeamDrawer.CreateSeamPath( ReusePath, s, Coordinate );
				canvas.DrawPath( ReusePath, Paint );
			}
			canvas.Restore();
		}

		public override void Pan( PanGestureRecognizer gestureRecognizer ) {
			base.Pan( gestureRecognizer );
			_currentPoint = GetLogicalPoint( gestureRecognizer );
			_cut = LayerContext.HitTestCut(_currentPoint);
			// A pan that ends away from any cut only refreshes the view.
			if ( gestureRecognizer.IsDone && _cut != null ) {
				ShowStepperViewDialog();
			} else
				RefreshToolView();
		}

		void ShowStepperViewDialog() {
			InputCountDialogBuilder.ShowEventTSeamDialog(Host.Activity, i => {
                    AddEvenTSeam(i);
                    Clear();
                },
                () => {
                    Clear();
                    RefreshToolView();
                });
		}

		/// <summary>
		/// When CalcEventTSeam produces no seam, nothing is changed. Otherwise the new seam takes
		/// the cut's place in the tree: the root when the cut has no parent seam, otherwise
		/// whichever child slot holds this cut, compared by reference.
		/// </summary>
		private void AddEvenTSeam( int count ) {
			var seams = new List<ISeam>();
			var cuts = new List<ICut>();
			ISeam seam;
			SeamTree.CalcEventTSeam( _cut, count, out seam, seams, cuts );
			if ( seam == null ) return;
			using ( CommandManager.Start( "", false, "AddEvenTSeam" ) ) {
				var sp = _cut.ParentSeam;
				if ( sp == null )
					_cut.PlanRegion.SeamTreeRoot = seam;
				else if ( sp.LeftChild == _cut )
					sp.LeftChild = seam;
				else
					sp.RightChild = seam;
				_cut.PlanRegion.Update(false);
				CommandManager.Commit(false);
				WrapModelCommand();
			}
		}

		private void Clear() {
			_cut = null;
		}
	}
}
