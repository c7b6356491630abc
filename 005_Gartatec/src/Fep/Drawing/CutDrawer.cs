/*
 * Draws cuts. The normal draw is empty, and the highlight fills the cut's GeoRegion in blue
 * wherever its plan region's parent is laid out. A wall-layer region is placed with the matrix of
 * its wall's slot in the prism wall layout, a stairway region with its slot in the stairway
 * layout, and a floor region is drawn with no extra transform. DrawCutLabel draws the cut's label
 * text when the view option enables it.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;

namespace Gartatec.Fep.Drawing{
	public class CutDrawer : ShapeDrawer {
		protected override void DoDraw(Canvas canvas,IShape shape,Coordinate coordinate) {
		}

		protected override void DoDrawHighlight(Canvas canvas,IShape shape,LayerContext layerContext) {
			base.DoDrawHighlight(canvas,shape,layerContext);
			var cut = shape as ICut;
			if (cut.PlanRegion == null)
				return;

			DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
			Paint.Color = Color.Blue;

			IShape parent = cut.PlanRegion.Parent;
			// The wall is reached via the region's parent chain; the layout list is read by the
			// wall's index in prism.Walls, so both must keep the same order, and a wall not found
			// draws nothing.
			if (parent is IWallLayerRegion) {
				var wall = parent.Parent.Parent as IWall;
				var prism = wall?.Parent as IPrism;
				if (wall != null && prism != null) {
					var wallLayout = layerContext.GetPrismWallsLayout(prism);
					var pos = 0;
					foreach (var w in prism.Walls) {
						if (w == wall) {
							canvas.Save();
							canvas.Concat(wallLayout[pos].ToMatrix());
							DrawHelper.DrawPolygon(canvas,cut.GeoRegion,layerContext.Coordinate,Paint);
							canvas.Restore();
							return;
						}
						pos++;
					}
				}
			} else if (parent is IFepStairway) {
				var stairway = cut.PlanRegion.Parent as IFepStairway;
				var stairwayLayout = layerContext.GetStairWayLayout(stairway);
				var pos = 0;
				// Same index matching as for walls: stairwayLayout is read by the region's
				// position in StairRegions.
				foreach (var s in stairway.StairRegions) {
					if (s == cut.PlanRegion) {
						canvas.Save();
						canvas.Concat(stairwayLayout[pos].ToMatrix());
						var path = ShapeDrawHelper.CreatePath(cut.GeoRegion, layerContext.Coordinate, ReusePath);
						canvas.DrawPath(path,Paint);
						canvas.Restore();
						return;
					}
					pos++;
				}
			} else if(parent is IFloor){
				canvas.Save();
				var path = ShapeDrawHelper.CreatePath(cut.GeoRegion, layerContext.Coordinate, ReusePath);
				canvas.DrawPath(path,Paint);
				canvas.Restore();
			}
		}
		 
		
		public static void DrawCutLabel(Canvas canvas,ICut cut,Coordinate coordinate,Paint paint) {
			if(!DrawerManager.ViewOption.CutLabelVisible)
				return;
			DrawerManager.DrawScheme.SetLabelPaint(paint);
			// The label size is scaled with zoom, and the first cut uses the bold typeface.
			paint.TextSize = DrawerManager.DrawScheme.LabelTextSize*coordinate.Scale;
			var tf = cut.IsFirstCut ? DrawerManager.GetBoldTypeface() : DrawerManager.GetLabelTypeface();
			paint.SetTypeface(tf);
			var height = paint.GetTextHeight();
			var labelPnt = coordinate.LogicalToDevice(cut.LabelPos);
			// LabelPos is the top of the text, so the text height is added to put the baseline
			// under it.
			DrawHelper.DrawString(canvas,cut.CutLabel,(float)labelPnt.X,(float)(labelPnt.Y+height),paint);
		}
	}
}
