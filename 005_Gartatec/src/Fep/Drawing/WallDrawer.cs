/*
 * Draws walls and their layers. A wall's outline is drawn faded when its room is inactive, and its
 * layers (plan regions, counts, then border lines on top) are drawn only when the room is active.
 * A border with no region becomes a thick line in its assignment colour; otherwise its region is
 * filled in that colour. Selection draws the prism's walls and the wall's floor baselines in blue,
 * and WallDrawerExt gives a wall's matrix from its slot in the prism wall layout.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Color = Android.Graphics.Color;

namespace Gartatec.Fep.Drawing {
	public class WallDrawer : ShapeDrawer {
		protected override void DoDraw(Canvas canvas,IShape shape,Coordinate coordinate) {
			var wall = shape as IWall;
			var room = (wall as IShape).Parent as IRoom;
			// A wall with no room parent counts as active.
			var isActive  = room?.IsActive??true;
			
			DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
			if (!isActive) {
				Paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
			}
			ReusePath.Reset();
			ShapeDrawHelper.BuildPath((wall as IAreaShape).GeoRegion,ReusePath,coordinate);
			canvas.DrawPath(ReusePath, Paint);
			if (isActive) {
				foreach (var wallLayer in wall.WallLayers) {
					DrawWallLayer(canvas,wallLayer,coordinate);
				}
			}
		}

		protected override void DoDrawSelected(Canvas canvas,IShape shape,LayerContext layerContext) {
			base.DoDrawSelected(canvas,shape,layerContext);

			(shape.Parent as IPrism).DrawWalls(canvas,layerContext);
			var coordinate = layerContext.Coordinate;
			DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
			Paint.Color = Color.Blue;
			// The selection width scales with zoom, so it stays 2 logical units wide.
			Paint.StrokeWidth = 2*coordinate.Scale;
			var wall = shape as IWall;
			var lines =  wall.FloorLine.BaseLines;
			foreach (var line in lines) {
				// Valid arcs are built as a path; other baselines are drawn as straight segments
				// between device points.
				if (line.IsValidArc) {
					ReusePath.Reset();
					ReusePath.BuildArc(line as Arc2dAbs,coordinate);
					canvas.DrawPath(ReusePath,Paint);
				} else {
					var p1 = coordinate.LogicalToDevice(line.From);
					var p2 = coordinate.LogicalToDevice(line.To);
					DrawHelper.DrawLine(canvas,p1,p2,Paint);
				}
			}
		}
		
		private void DrawWallLayer(Canvas canvas, IWallLayer wallLayer, Coordinate coordinate) {
			foreach (var region in wallLayer.Regions) {
				var r = region as IFepWallLayerRegion;
				foreach (var rr in r.PlanRegions) {
					rr.Draw(canvas,coordinate);
				}

				// Counts are drawn after the regions, so they stay visible above the fills.
				foreach (var c in r.PlanCounts) {
					c.Draw(canvas,coordinate);
				}
			}



			foreach (var border in wallLayer.BorderLines) {
				DrawWallLayerBorder(canvas,border,coordinate);
			}
		}

		

		private void DrawWallLayerBorder(Canvas canvas, IWallLayerBorder border, Coordinate coordinate) {
			var b = border as IFepWallLayerBorder;
			// A border without a region is drawn as a line; with a region and no assignment
			// colour, nothing is drawn.
			if (b.GeoBorderRegion == null) {
				DrawLinearAssignment(canvas,b,coordinate);
				return;
			}
			var assignmentColor = PlanRegionDrawer.GetAssignmentColor(b.LinearAssignment);
			if (assignmentColor != null) {
				DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
				Paint.Color  = assignmentColor.Value;
				ReusePath.Reset();
				ShapeDrawHelper.BuildPath(b.GeoBorderRegion,ReusePath,coordinate);
				canvas.DrawPath(ReusePath, Paint);
			}
		}
		
		private void DrawLinearAssignment(Canvas canvas, IPlanLine planLine, Coordinate coordinate) {
			var col = PlanRegionDrawer.GetAssignmentColor(planLine.LinearAssignment);
			if (col == null) {
				return;
			}
			canvas.Save();
			DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
			Paint.Color = col.Value;
			// The line width of 4 is not scaled by coordinate.Scale, so it stays fixed on screen.
			Paint.StrokeWidth = 4;
			DrawHelper.DrawLine(canvas,planLine.GeoLine,coordinate,Paint);
			canvas.Restore();
		}
	}

	public static class WallDrawerExt {
		/// <summary>
		/// The parent must be an IRoom or IElevation, or walls stays null and the loop throws; the
		/// layout is indexed by the wall's position in prism.Walls.
		/// </summary>
		public static Matrix GetWallMatrix(this IWall wall,LayerContext layerContext) {
			IEnumerable<IWall> walls = null;
			IPrism prism = null;
			if ((wall as IShape).Parent is IRoom) {
				prism = (wall as IShape).Parent as IRoom;
				walls = prism.Walls;
			} else if ((wall as IShape).Parent is IElevation) {
				prism = (wall as IShape).Parent as IElevation;
				walls = prism.Walls;
			}

			var pos = 0;
			foreach (var w in walls) {
				if (wall == w)
					break;
				pos++;
			}

			var wallLayout = layerContext.GetPrismWallsLayout(prism);
			return wallLayout[pos].ToMatrix();
		}
	}
	
}
