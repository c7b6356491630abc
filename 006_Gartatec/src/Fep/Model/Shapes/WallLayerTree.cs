/*
 * Maintains a binary tree of wall layers, in which each line node splits its container rectangle
 * into a left and a right part and each leaf layer holds the regions inside one part. Update walks
 * the tree top-down, carrying the current regions and rectangle. At each line it calls
 * SplitByLayerLine, which cuts the rectangle with SplitRect and clips the regions with
 * ClipRgnsByRect, and the two halves go on to the children. The remaining helpers collect nodes,
 * swap children, and move the nearest ancestor line to resize a layer.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	public static class WallLayerTree
	{
		/// <summary>
		/// Update layers.
		/// </summary>
		/// <param name="rgns">regions can be split.</param>
		/// <param name="rc">layer rect. That's container of regsions.</param>
		/// <param name="node"></param>
		/// <param name="isWallBase">wallbase layer line flag.</param>
		/// <returns>new node.</returns>
		public static IWallLayerTreeNode Update(IList<Polygon2dObj> rgns, Rect2d rc,
			IWallLayerTreeNode node, bool isWallBase)
		{
			// Starts a top-level pass with tracing off, so a node that does not fit is replaced or
			// created instead of being skipped.
			return Update(rgns, rc, node, isWallBase, false);
		}

		// tracingDown: indicate we're tracdown from lower level.
		//  true: if current node is not intersect with rc, then return NULL (indicate do not visit this branch)
		//  false: default, used by outer recursive call
		public static IWallLayerTreeNode Update(IList<Polygon2dObj> rgns, Rect2d rc,
			IWallLayerTreeNode node, bool isWallBase, bool tracingDown)
		{
			// A line node first tries to split the incoming regions at its own position.
			var layerLine = node as IWallLayerLine;
			if (layerLine != null) {
				Rect2d rcClip = new Rect2d();
				// Only a descent from a failed split skips a line whose container misses rc; at
				// top level every line is visited.
				if (tracingDown && !layerLine.ContainerRect.Intersect(rc, ref rcClip)) {
					return null;
				}

				Rect2d leftRc, rightRc;
				List<Polygon2dObj> leftRgns = new List<Polygon2dObj>();
				List<Polygon2dObj> rightRgns = new List<Polygon2dObj>();
				List<Line2dObj> splitLines = new List<Line2dObj>();
				if (!SplitByLayerLine(rgns, rc, layerLine, out leftRc, out rightRc,
					leftRgns, rightRgns, Shape.Settings.MinWallLayerSize, splitLines)) {
					//try all lower level lines
					IWallLayerTreeNode leftRightRes;
					// When this line cannot split, each child is tried in turn with the whole
					// region set, and the first child that accepts it takes this line's place in
					// the caller.
					leftRightRes = Update(rgns, rc, layerLine.LeftChild, layerLine.IsWallbaseLine, true);
					if (leftRightRes != null) {
						return leftRightRes;
					}
					leftRightRes = Update(rgns, rc, layerLine.RightChild, false, true);
					if (leftRightRes != null) {
						return leftRightRes;
					}

					// While tracing down, null means no node in this subtree took the regions, and
					// the caller tries its other branch.
					if (tracingDown) {
						return null;
					}

					// At the top level, a line that cannot split and whose children all decline
					// is replaced by a single non-wallbase layer.
					return  Shape.Factory.CreateWallLayer(rgns, rc, false);
				}

				// On a successful split, the line stores its new container and split edges before
				// the children are rebuilt from the two halves.
				layerLine.ContainerRect = rc;
				layerLine.UpdateSplitLines(splitLines);
				// Only the left child inherits the wallbase flag; the right side is always built
				// as non-wallbase.
				layerLine.LeftChild = Update(leftRgns, leftRc, layerLine.LeftChild, layerLine.IsWallbaseLine);
				layerLine.RightChild = Update(rightRgns, rightRc, layerLine.RightChild, false);

				return layerLine;
			}

			// A leaf layer takes over all the regions and the rectangle, unless tracing down finds
			// that its own rect misses rc.
			var wallLayer = node as IWallLayer;
			if (wallLayer!=null) {
				Rect2d rcClip = new Rect2d();
				if (tracingDown && !wallLayer.LayerRect.Intersect(rc, ref rcClip)) {
					return null;
				}

				wallLayer.UpdateLayer(rgns, rc);
				return wallLayer;
			}

			// A missing child during a descent means no match; at top level it becomes a fresh
			// layer.
			if (tracingDown) {
				return null;
			}

			return Shape.Factory.CreateWallLayer(rgns, rc, isWallBase);
		}

		public static bool SplitByLayerLine(IList<Polygon2dObj> rgns, Rect2d rc, IWallLayerLine root,
			out Rect2d leftRc, out Rect2d rightRc, List<Polygon2dObj> leftRgns, List<Polygon2dObj> rightRgns,
			double minLayerSize, List<Line2dObj> splitLines)
		{
			leftRc = new Rect2d();
			rightRc = new Rect2d();

			// A null line cannot split, so both rectangles stay empty.
			if (root == null) {
				return false;
			}

			return SplitByLayerLine(rgns, rc, root.Position, root.IsHorizontal, out leftRc, out rightRc,
				leftRgns, rightRgns, minLayerSize, splitLines);
		}

		public static bool SplitByLayerLine(IList<Polygon2dObj> rgns, Rect2d rc, double position, bool isHorizontal,
			out Rect2d leftRc, out Rect2d rightRc, List<Polygon2dObj> leftRgns, List<Polygon2dObj> rightRgns,
			double minLayerSize, List<Line2dObj> splitLines)
		{
			// The container rectangle must split into two parts that are each at least
			// minLayerSize across, or the line is rejected.
			if (!SplitRect(rc, position, isHorizontal, out leftRc, out rightRc, minLayerSize)) {
				return false;
			}

			// With no regions there is nothing to distribute, so the split fails and Update falls
			// back to the children.
			if (rgns.Count == 0) {
				return false;
			}

			Poly2dInfo rgnsInfo = Poly2dInfo.GetPolyInfo(rgns);

			//split regions
			//clip region will do it (rc for split line is too strict), just inflate 1
			Rect2d leftClipRc;
			Rect2d rightClipRc;
			// The clip rectangles come from the regions' bounding box grown by 1, so edges that
			// lie on the box are not cut off by the clip.
			Rect2d lineRc = rgnsInfo.BoundingRect;
			lineRc.Inflate(1);
			// The minimum is raised by 1 here because the box was inflated before this split.
			if (!SplitRect(lineRc, position, isHorizontal, out leftClipRc, out rightClipRc, minLayerSize + 1)) {
				return false;
			}

			// Only the left clip records the edges created by the split line; both halves must
			// keep regions at least minLayerSize wide and high.
			if (!ClipRgnsByRect(leftClipRc, rgnsInfo, leftRgns, minLayerSize, isHorizontal, splitLines)) {
				return false;
			}

			if (!ClipRgnsByRect(rightClipRc, rgnsInfo, rightRgns, minLayerSize)) {
				return false;
			}

			return true;
		}

		static bool ClipRgnsByRect(Rect2d rcClip, Poly2dInfo rgnsInfo, List<Polygon2dObj> leftRgns, double minLayerSize,
			bool topOrRight = true, List<Line2dObj> splitLines = null)
		{
			// One edge of the clip polygon is tagged with the polygon itself, so its pieces can be
			// found again after the boolean step; topOrRight picks which edge.
			Polygon2d polyClip = new Polygon2d(rcClip);
			if (splitLines != null) {
				polyClip.Lines[topOrRight ? 2 : 1].Data = polyClip; //record split lines, see below
			}
			Poly2dInfo intersectPoly = polyClip.PolyInfo;
			List<Polygon2dObj> res = new List<Polygon2dObj>();
			// Intersects the regions with the clip polygon and appends the pieces to leftRgns,
			// which is also the output list.
			GeoApiPoly.GetBoolean(rgnsInfo, intersectPoly, res, leftRgns, true, true, splitLines != null, false, true);
			if (leftRgns.Count == 0) {
				return false;
			}

			Poly2dInfo leftClipInfo = Poly2dInfo.GetPolyInfo(leftRgns);
			// A side thinner than minLayerSize in either direction makes the whole split fail.
			if (GeoMath.AreGeoLess(leftClipInfo.BoundingRect.Width, minLayerSize) ||
				GeoMath.AreGeoLess(leftClipInfo.BoundingRect.Height, minLayerSize))
			{
				return false;
			}

			if (splitLines != null) {
				// Pieces still carrying the tag came from the split line; each one is cloned into
				// splitLines and its tag is cleared so it does not match later.
				foreach (Line2dObj ln in leftClipInfo.PolyLines) {
					if (ln.Data==polyClip) {
						splitLines.Add(GeoApiLine.CloneAsLine2dArc2d(ln));
						ln.Data = null;
					}
				}
				// A split that leaves no edge on the line is treated as a failure.
				if (splitLines.Count==0) {
					return false;
				}
			}
			return true;
		}

		// position: left bottom
		public static bool SplitRect(Rect2d rc, double position, bool isHorizontal,
			out Rect2d rcLeft, out Rect2d rcRight, double minLayerSize)
		{
			rcLeft = new Rect2d();
			rcRight = new Rect2d();
			// A non-positive Contains result rejects the position, so it has to lie within the
			// interval along the split axis.
			if (isHorizontal && rc.YInterval.Contains(position)<=0 ||
				!isHorizontal && rc.XInterval.Contains(position)<=0) {
				return false;
			}

			// A horizontal line puts the part between position and Bottom on the left and the part
			// between Top and position on the right.
			if (isHorizontal) {
				rcLeft = new Rect2d(rc.Left, position, rc.Right, rc.Bottom);
				rcRight = new Rect2d(rc.Left, rc.Top, rc.Right, position);
				if (GeoMath.AreGeoLess(rcLeft.YInterval.Length, minLayerSize) ||
					GeoMath.AreGeoLess(rcRight.YInterval.Length, minLayerSize)) {
					return false;
				}
			} else {
				// For example, Left 0, Right 100, position 30, min 10 gives widths 30 and 70 and
				// succeeds, while position 5 fails because 5 is less than 10.
				rcLeft = new Rect2d(rc.Left, rc.Top, position, rc.Bottom);
				rcRight = new Rect2d(position, rc.Top, rc.Right, rc.Bottom);
				if (GeoMath.AreGeoLess(rcLeft.XInterval.Length, minLayerSize) ||
					GeoMath.AreGeoLess(rcRight.XInterval.Length, minLayerSize)) {
					return false;
				}
			}

			return true;
		}

		public static void GetLayersLines(IWallLayerTreeNode root,
			IList<IWallLayerLine> layerLines, IList<IWallLayer> layers)
		{
			if (root==null) {
				return;
			}

			if (layerLines==null && layers==null) {
				return;
			}

			// Collects nodes in pre-order, each line before its subtrees and the left subtree
			// before the right; either output list may be null.
			var layer = root as IWallLayer;
			if (layer!=null) {
				if (layers!=null) {
					layers.Add(layer);
				}

				return;
			}

			var node = root as IWallLayerLine;
			if (node!=null) {
				if (layerLines!=null) {
					layerLines.Add(node);
				}

				GetLayersLines(node.LeftChild, layerLines, layers);
				GetLayersLines(node.RightChild, layerLines, layers);
				return;
			}
		}

		public static bool GetWallLayerRegions(IWallLayer wallLayer, List<Polygon2dObj> rgns) {
			IWall wall = Shape.GetParentShape(wallLayer, ShapeType.Wall) as IWall;
			if (wall==null) {
				return false;
			}

			// Intersects the layer rectangle with the wall's localized source region and appends
			// the result, returning false when the layer is not under a wall or the overlap is
			// empty.
			Polygon2d rc = new Polygon2d(wallLayer.LayerRect);
			List<Polygon2dObj> tmpRgns = new List<Polygon2dObj>();
			List<Polygon2dObj> resultRgns = new List<Polygon2dObj>();
			Poly2dInfo wallLayerSrcRgn = wall.GetWallLayerSrcRegion(/*localized*/true);
			GeoApiPoly.GetBoolean(rc.PolyInfo, wallLayerSrcRgn, tmpRgns, resultRgns, true, true, false, false, true);
			rgns.AddRange(resultRgns);
			return resultRgns.Count!=0;
		}

		public static bool ReplaceChildNode(IWallLayerTreeNode oldNode, IWallLayerTreeNode newNode) {
			if (oldNode==null) {
				return false;
			}

			var parent = oldNode.ParentLine;
			if (parent==null) {
				return false;
			}

			// Any oldNode that is not the left child is written to the right slot, without
			// checking that it was there.
			if (parent.LeftChild==oldNode) {
				parent.LeftChild = newNode;
			} else {
				parent.RightChild = newNode;
			}

			return true;
		}

		public static bool IsWidthModifiable(IWallLayer layer) {
			bool leftChild;
			return GetFirstParentLayerLine(layer, false, out leftChild)!=null;
		}

		public static bool IsHeightModifiable(IWallLayer layer) {
			bool leftChild;
			return GetFirstParentLayerLine(layer, true, out leftChild)!=null;
		}

		static IWallLayerLine GetFirstParentLayerLine(IWallLayer layer, bool Horizontal, out bool leftChild) {
			leftChild = false;
			if (layer==null || layer.ParentLine==null) {
				return null;
			}

			IWallLayerLine p = layer.ParentLine;
			leftChild = layer==p.LeftChild;
			// Climbs the ancestors until a line of the requested orientation is found, and reports
			// through leftChild whether the path reached it from its left child.
			while (p!=null) {
				if (p.IsHorizontal==Horizontal) {
					return p;
				}

				IWallLayerLine pp = p.ParentLine;
				if (pp==null) {
					return null;
				}

				leftChild = p==pp.LeftChild;
				p = pp;
			}

			return null;
		}

		public static bool SetWidth(IWallLayer layer, double size, bool? delayUpdate = null) {
			// Width is set by moving the nearest vertical ancestor line, and both sides must stay
			// wider than MinWallLayerSize.
			if (Shape.AreLessOrEqual(size, Shape.Settings.MinWallLayerSize)) {
				return false;
			}

			bool bLeft;
			IWallLayerLine plline = GetFirstParentLayerLine(layer, false, out bLeft);
			if (plline==null) {
				return false;
			}

			Rect2d cRect = plline.ContainerRect;
			// With Width 100 and minimum 10, any size of 90 or more is rejected.
			if (Shape.AreGreaterOrEqual(size, cRect.Width - Shape.Settings.MinWallLayerSize)) {
				return false;
			}

			//set pos
			if (bLeft) {
				// A left child ends at the line, so with Left 0 and size 30 the line moves to 30;
				// a right child starts at it, giving Right minus 30.
				plline.Position = cRect.Left + size;
			} else {
				plline.Position = cRect.Right - size;
			}

			// Passing null moves only the line; any other value flags hole update and calls
			// wall.Update with that value.
			if (delayUpdate != null) {
				IWall wall = Shape.GetParentShape<IWall>(layer);
				if (wall != null) {
					wall.NeedUpdateHole = true;
					wall.Update((bool)delayUpdate);
				}
			}

			return true;
		}

		public static bool SetHeight(IWallLayer layer, double size, bool? delayUpdate = null) {
			if (Shape.AreLessOrEqual(size, Shape.Settings.MinWallLayerSize)) {
				return false;
			}

			bool bBottom;
			IWallLayerLine plline = GetFirstParentLayerLine(layer, true, out bBottom);
			if (plline==null) {
				return false;
			}

			Rect2d cRect = plline.ContainerRect;
			if (Shape.AreGreaterOrEqual(size, cRect.Height - Shape.Settings.MinWallLayerSize)) {
				return false;
			}

			//set pos
			if (bBottom) {
				// Same as SetWidth along the horizontal axis, with a bottom-side child measured
				// from Bottom and the other from Top.
				plline.Position = cRect.Bottom + size;
			} else {
				plline.Position = cRect.Top - size;
			}

			if (delayUpdate != null) {
				IWall wall = Shape.GetParentShape<IWall>(layer);
				if (wall != null) {
					wall.NeedUpdateHole = true;
					wall.Update((bool)delayUpdate);
				}
			}

			return true;
		}
	}
}
