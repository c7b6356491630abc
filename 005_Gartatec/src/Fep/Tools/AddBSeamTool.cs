/*
 * Adds a B seam to a plan region with a two-finger drag. While the drag runs, the plan region
 * under either finger is found and its seam tree is flattened into leaf regions, each stored with
 * the seam it hangs from and its side. The drag line, aligned by _alignRule, becomes seam lines
 * inside the leaf that wholly contains it. When the fingers lift, those lines become a new seam
 * put in that leaf's place inside one model command, and the cut state is reset. _bCuts,
 * _bCutParentSeam and _bLeft are parallel lists read together through _cutIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools {
	public class AddBSeamTool : DiscreteTool {
		private HorzVert45Rule _alignRule = HorzVert45Rule.Instance;

		private IPlanRegion _planRegion;
		private Nullable<Point2d> _p1;
		private Nullable<Point2d> _p2;
		/// <summary>
		/// Entry i is a leaf region. _bCutParentSeam[i] is the seam it is a child of (null for the
		/// tree root), and _bLeft[i] tells whether it is that seam's left child.
		/// </summary>
		private List<Polygon2dObj> _bCuts = new List<Polygon2dObj>();
		private List<ISeam> _bCutParentSeam = new List<ISeam>();
		private List<bool> _bLeft = new List<bool>();
		/// <summary>
		/// Index of the leaf that wholly contains the current drag line, or -1 when none does.
		/// </summary>
		private int _cutIndex = -1;
        private List<Line2dObj> _seamLines = new List<Line2dObj>();

		public AddBSeamTool(ToolManager toolManager) : base(toolManager) {}

		public override void Enter( params object[] args ) {
			base.Enter( args );
			_alignRule.Enable = true;
		}

		public override void DoublePan( PanGestureRecognizer gestureRecognizer ) {
			// When fewer than two pointers remain, the drag has ended or lost a finger. A finished
			// gesture commits the seam and resets everything.
			if ( gestureRecognizer.PointerCount < 2 ) {
				if ( gestureRecognizer.IsDone ) {
					AddBSeam();
					Clear();
				}
				RefreshToolView();
				return;
			}
			var pt1 = DeviceToLogical( gestureRecognizer.GetLocation( 0 ).ToPoint2d() );
			var pt2 = DeviceToLogical( gestureRecognizer.GetLocation( 1 ).ToPoint2d() );
			_p1 = pt1;
			_p2 = pt2;
			// The first finger is hit-tested first; the second is used only when the first is
			// outside every plan region.
			var pr = LayerContext.HitTestPlanRegion( pt1 );
			if ( pr == null ) pr = LayerContext.HitTestPlanRegion( pt2 );
			InitPlanRegion( pr );
			// The second point is snapped relative to the first finger.
			_alignRule.ReferencePoint = _p1;
			pt2 = _alignRule.Align( pt2 );
			if ( pr != null )
				UpdateSeamLine(pt2, pt1);
			RefreshToolView();
		}

		public override void Draw( global::Android.Graphics.Canvas canvas ) {
			base.Draw( canvas );
			DrawerManager.DrawScheme.SetDefaultFillPaint( Paint );

            foreach (var line in _seamLines) {
                DrawHelper.DrawLine(canvas, line, Coordinate, Paint);
            }
			// The raw, unaligned finger-to-finger line is drawn in red only while no seam lines
			// exist, showing that the drag does not yet make a valid seam.
			if ( _p1.HasValue && _p2.HasValue && _seamLines.Count == 0 ) {
				var s = LogicalToDevice( _p1.Value );
				var e = LogicalToDevice( _p2.Value );
				canvas.Save();
				Paint.Color = Color.Red;
				Paint.StrokeWidth = 2;
				DrawHelper.DrawLine(canvas, s, e, Paint);
				canvas.Restore();
			}
		}

		/// <summary>
		/// Picks the first leaf for which ContainsWhole returns a positive value; with none it sets
		/// -1 and returns false. GetDivideRegion gets only the line's start and angle, so the seam
		/// follows the whole direction through the leaf, not just the dragged length. Returns true
		/// only when at least one seam line came back.
		/// </summary>
		private bool UpdateSeamLine( Point2d pt, Point2d start ) {
            pt = _alignRule.Align(pt);
			_seamLines.Clear();
			var line = new Line2d( start, pt );
			_cutIndex = 0;
			while ( _cutIndex < _bCuts.Count ) {
				if ( _bCuts[_cutIndex].ContainsWhole( line ) > 0 ) {
					break;
				}
				++_cutIndex;
			}
			if ( _cutIndex >= _bCuts.Count ) {
				_cutIndex = -1;
				return false;
			}
			var cutRegion = _bCuts[_cutIndex];
			var seams = new List<IList<Line2dObj>>();
            if (!cutRegion.GetDivideRegion(line.From, line.Vector.Angle, out _, out _, seams))
				return false;
            foreach(var seam in seams) {
                _seamLines.AddRange(new ListConverter<Line2dAbs,Line2dObj>(seam));
            }	
			return _seamLines.Count != 0;
		}

		private void InitPlanRegion( IPlanRegion pr ) {
			// Once a region is set and its leaves are built, later calls do nothing, so the region
			// stays fixed for the rest of the drag even if the fingers leave it. While no region
			// has been found, each move tries again.
			if ( _planRegion != null && _bCuts.Count != 0 )
				return;
			var old = _planRegion;
			_planRegion = null;
			_seamLines.Clear();
			_planRegion = pr;
			if ( old != _planRegion ) {
				InitCutInfo();
			}
		}

		private void InitCutInfo() {
			ClearCutInfo();
			if ( _planRegion == null ) return;
			var root = _planRegion.SeamTreeRoot as ISeam;
			var polygon = _planRegion.GeoRegion;
			InitCutInfo( polygon, root, null, true );
		}

		/// <summary>
		/// Descends only through B seams that split their region; a null child, another seam type
		/// or a failed split makes the region a leaf. Example: a root B seam splitting the region
		/// into A and B with null children gives _bCuts [A, B], parents [root, root] and left
		/// [true, false]. A region with no seam gives one leaf with a null parent.
		/// </summary>
		private void InitCutInfo( Polygon2dObj cut, ISeam seam, ISeam parentSeam, bool left ) {
			Polygon2dObj child1, child2;
            if (seam == null || seam.SeamType != SeamType.BSeam ||
                !SeamTree.SplitRegionBySeam(cut, seam, out child1, out child2)) {
                _bCuts.Add(cut);
				_bCutParentSeam.Add( parentSeam );
				_bLeft.Add( left );
				return;
			}
			InitCutInfo( child1, seam.LeftChild as ISeam, seam, true );
			InitCutInfo( child2, seam.RightChild as ISeam, seam, false );
		}

		private void AddBSeam() {
			if ( _seamLines.Count == 0 || _planRegion == null )
				return;
			// The new seam takes the leaf's place: it becomes the tree root when the leaf had no
			// parent, otherwise the parent's left or right child.
			using ( _planRegion.Model.CommandMgr.Start( "", false, nameof(AddBSeam) ) ) {
				var v = new ListConverter<Line2dAbs, Line2dObj>(_seamLines);
				var ns = FepShapeFactory.Instance.CreateSeam( SeamType.BSeam, v );
				var ps = _bCutParentSeam[_cutIndex];
				var ie = _bLeft[_cutIndex];
				if ( ps == null )
					_planRegion.SeamTreeRoot = ns;
				else if ( ie )
					ps.LeftChild = ns;
				else
					ps.RightChild = ns;
				_planRegion.Update();
				if ( ns.PlanRegion == null ) {
					// otherwise updating the region failed and unregistered the region from its owner.
					CommandManager.Cancel();
				} else {
					// After the seam is accepted, auto-optimization is switched off and the leaves
					// are rebuilt from the changed tree before committing.
					_planRegion.AutoOptimizeSeam = false;
					InitCutInfo();
					_seamLines.Clear();
					CommandManager.Commit();
					WrapModelCommand();
					FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject,
						FirebaseContent.BSeam, FirebaseMethod.Screen);
				}
			}
		}

		/// <summary>
		/// Seam lines are not reset here; AddBSeam clears them after a successful add, and
		/// InitPlanRegion clears them when the region changes.
		/// </summary>
		private void Clear() {
			_p1 = null;
			_p2 = null;
			_planRegion = null;
			ClearCutInfo();
		}

		private void ClearCutInfo() {
			_bCuts.Clear();
			_bCutParentSeam.Clear();
			_bLeft.Clear();
			_cutIndex = -1;
		}
	}
}
