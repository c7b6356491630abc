/*
 * Draws floor lines on an Android canvas, plus a second drawer for plan images. When a floor line
 * has no wall model, the whole line is drawn dashed in the colour of its first linear product.
 * When it has a wall base layer, segments are collected first from the base layer's top borders
 * and, only if that yields none, from base-perimeter addons of the floor's plan regions. Each
 * segment is then drawn as a dashed line or arc in its product's colour. Selection highlighting
 * depends on the active state of the room found two or three levels up the parent chain.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// 绘制地面立面轮廓线
    /// </summary>
    public class FloorLineDrawer : ShapeDrawer
    {
        #region Public Overriden Methods
        #region LayerDrawer members
        /// <summary>
        /// A shape that is not an IFloorLine arrives as null, and DrawFloorLine then returns
        /// without drawing.
        /// </summary>
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            IFloorLine floorLine = shape as IFloorLine;
            DrawFloorLine(canvas, floorLine, coordinate);

        }

        /// <summary>if an floorline is selected, draw it in blue color</summary>
        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            // The highlight appears only when the owning room is active. Under an elevation it
            // outlines the elevation's whole floor region instead of the single line. The stroke
            // is 5 device units times the scale.
            IFloorLine floorLine = shape as IFloorLine;
            IRoom room = GetTopLayerRoom(floorLine);
            if (room != null && room.IsActive)
            {
                DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                Paint.Color = Color.Blue;
                Paint.StrokeWidth = 5 * layerContext.Coordinate.Scale;

                if (floorLine.Parent.Parent is IElevation elevation)
                {
                    ShapeDrawHelper.CreatePath(elevation.Floor.GeoRegion, layerContext.Coordinate, ReusePath);
                    canvas.DrawPath(ReusePath, Paint);
                }
                else
                {
                    DrawHelper.DrawLine(canvas, floorLine.GeoLine, layerContext.Coordinate, Paint);
                }
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// The room is the grandparent when that is a room, or the great-grandparent when the
        /// grandparent is an elevation. Any other hierarchy gives null, which suppresses
        /// highlighting.
        /// </summary>
        private IRoom GetTopLayerRoom(IFloorLine floorLine)
        {
            if (floorLine.Parent.Parent is IRoom)
                return floorLine.Parent.Parent as IRoom;

            if (floorLine.Parent.Parent is IElevation)
                return floorLine.Parent.Parent.Parent as IRoom;

            return null;
        }

        /// <summary>
        /// 绘制立面轮廓线
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="floorLine"></param>
        /// <param name="coordinate"></param>
        private void DrawFloorLine(Canvas canvas, IFloorLine floorLine, Coordinate coordinate)
        {
            if (floorLine == null)
                return;

            // Without a wall model, only the first product's colour is used for the full line. A
            // line with no products draws nothing.
            if (floorLine.MissingWall) //没有墙面模型
            {
                IFepFloorLine fepFloorLine = floorLine as IFepFloorLine;
                if (fepFloorLine != null && fepFloorLine.LinearAssignment != null && fepFloorLine.LinearAssignment.Products.Any())
                {

                    // LinearAssignment只能获取第一个产品，如果模型需要分段，那么需要拿到那个段落
                    IProduct prod = fepFloorLine.LinearAssignment.FirstProduct;
                    // Dashes and gaps are 20 units scaled, so at scale 0.5 the pattern is 10 on,
                    // 10 off with a 2.5-wide stroke.
                    float patternWidth = 20 * coordinate.Scale;
                    float[] interval = { patternWidth, patternWidth };  // 虚线图案
                    DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                    Paint.StrokeWidth = 5 * coordinate.Scale;
                    Paint.Alpha = DrawerManager.DrawScheme.Alpha;
                    Paint.SetPathEffect(new DashPathEffect(interval, 0));
                    Paint.Color = prod.DisplayColor.ToColor();
                    canvas.Save();
                    DrawHelper.DrawLine(canvas, floorLine.GeoLine, coordinate, Paint);
                    canvas.Restore();
                    return;
                }
            }
            else if (floorLine.Wall != null && floorLine.Wall.WallBaseLayer != null)  // 基础墙体有模型
            {
                // The addon fallback runs only when the base layer produced no segment at all.
                // AddSubLineProduct builds the list lazily, so an empty result is null rather than
                // an empty list.
                var subProds = GetBaseInters(floorLine) ?? GetAddonInters(floorLine);
                if (subProds == null)
                    return;

                Line2dObj line = floorLine.GeoLine;

                float patternWidth = 20 * coordinate.Scale;
                float[] interval = { patternWidth, patternWidth };  // 虚线图案
                DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
                Paint.StrokeWidth = 5 * coordinate.Scale;
                Paint.Alpha = DrawerManager.DrawScheme.Alpha;
                Paint.SetPathEffect(new DashPathEffect(interval, 0));

                // Each segment keeps its own product colour, while the dash pattern and width set
                // above are shared by all segments.
                foreach (Tuple<Point2d, Point2d, IProduct> subPlanLine in subProds)
                {
                    Paint.Color = subPlanLine.Item3.DisplayColor.ToColor();
                    if (line.IsValidArc)
                    {
                        Arc2dAbs arc2D = ((Arc2dAbs)line);

                        Point2d tmfrom = coordinate.LogicalToDevice(subPlanLine.Item1);
                        Point2d center = coordinate.LogicalToDevice(arc2D.Center);
                        double radius = coordinate.LogicalToDevice(arc2D.Radius);
                        // Angles become 360 minus the logical angle because AddArc angles grow
                        // clockwise on screen. For example, a start at 90° becomes 270.
                        double sweep = 360 - (subPlanLine.Item1 - arc2D.Center).Angle.Degree;
                        double sweepTo = 360 - (subPlanLine.Item2 - arc2D.Center).Angle.Degree;
                        double sweep2;
                        // The sweep's sign sets the drawing direction. With sweep 270 and sweepTo
                        // 180, the clockwise branch gives (−90+360)%360 = 270. The other branch
                        // gives (−90−360)%360 = −90, because C# % keeps the sign of the dividend.
                        if (arc2D.IsClockwise)
                            sweep2 = (sweepTo - sweep + 360) % 360;
                        else
                            sweep2 = (sweepTo - sweep - 360) % 360;

                        // AddArc takes the oval's bounding rectangle, so the circle is described
                        // by its device centre and radius.
                        RectF rect = ShapeDrawHelper.GetCircleRect(center, radius);
                        ReusePath.Reset();
                        ReusePath.AddArc(rect, (float)sweep, (float)sweep2);
                        canvas.DrawPath(ReusePath, Paint);
                    }
                    else
                    {
                        ReusePath.Reset();
                        ReusePath.MoveTo(coordinate.LogicalToDevice(subPlanLine.Item1));
                        ReusePath.LineTo(coordinate.LogicalToDevice(subPlanLine.Item2));
                        canvas.DrawPath(ReusePath, Paint);
                    }
                }
            }
        }

        /// <summary>
        /// Each top border of the base layer is mapped onto the floor line measured from its far
        /// end. With a line length of 5000, a border from X=1000 to X=3000 maps to positions 4000
        /// and 2000. Borders without a first product are skipped.
        /// </summary>
        private List<Tuple<Point2d, Point2d, IProduct>> GetBaseInters(IFloorLine fl)
        {
            if (fl.Wall.WallBaseLayer == null)
                return null;

            Line2dObj line = fl.GeoLine;
            double totalLength = line.Length;
            List<Tuple<Point2d, Point2d, IProduct>> subProds = null;
            foreach (IFepWallLayerBorder pl in fl.Wall.WallBaseLayer.TopBorderLines)
            {
                IProduct prod = pl.LinearAssignment.FirstProduct;
                if (prod != null)
                {
                    Point2d from = GeoApiLine.GetPointOnPosition(line, totalLength - pl.GeoLine.From.X);
                    Point2d to = GeoApiLine.GetPointOnPosition(line, totalLength - pl.GeoLine.To.X);
                    AddSubLineProduct(ref subProds, from, to, prod);
                }
            }

            return subProds;
        }
        /// <summary>
        /// Only floor lines whose parent is an IFepFloor are considered. For each plan region
        /// carrying a base-perimeter addon, every plan line whose SourceLine is this floor line
        /// adds a segment in the addon product's colour.
        /// </summary>
        private List<Tuple<Point2d, Point2d, IProduct>> GetAddonInters(IFloorLine fl)
        {
            IFepFloor floor = fl.Parent as IFepFloor;
            if (floor == null)
                return null;

            Line2dObj line = fl.GeoLine;
            List<Tuple<Point2d, Point2d, IProduct>> subProds = null;
            foreach (IPlanRegion item in floor.PlanRegions)
            {
                var prod = GetFirstBaseAddonProduct(item);
                if (prod != null)
                {
                    foreach (IPlanLine pl in item.PlanLines)
                    {
                        if (pl.SourceLine != fl)
                            continue;
                        Point2d from = pl.GeoLine.From;
                        // The endpoint is passed by ref so the call can move it relative to the
                        // floor line's infinite extension. The returned distance is discarded.
                        GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(line, ref from);

                        Point2d to = pl.GeoLine.To;
                        GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(line, ref to);

                        AddSubLineProduct(ref subProds, from, to, prod);
                    }
                }
            }

            return subProds;
        }

        /// <summary>
        /// The search covers area products in order, checking each product's own addons before, for
        /// combos, its children's addons. The first addon with method BasePerimeter wins, and no
        /// match gives null.
        /// </summary>
        private static IProduct GetFirstBaseAddonProduct(IPlanRegion pr)
        {
            if (pr == null)
                return null;

            foreach (var prod in pr.AreaAssignment.Products)
            {
                foreach (var addon in prod.Addons)
                {
                    if (addon.Method == AddonMethod.BasePerimeter)
                    {
                        return addon.Product;
                    }
                }
                // Combo
                if (prod as IProductCombo is IProductCombo comboProd)
                {
                    foreach (var child in comboProd.ChildProducts)
                    {
                        foreach (var childAddon in child.Addons)
                        {
                            if (childAddon.Method == AddonMethod.BasePerimeter)
                            {
                                return childAddon.Product;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private static void AddSubLineProduct(ref List<Tuple<Point2d, Point2d, IProduct>> lst, Point2d from, Point2d to, IProduct prod)
        {
            // A null product adds nothing, so the list stays null if it was null.
            if (prod == null)
                return;

            // The list is created on first use. Callers therefore treat null as "no segments",
            // which drives the fallback in DrawFloorLine.
            if (lst == null)
                lst = new List<Tuple<Point2d, Point2d, IProduct>>();

            lst.Add(Tuple.Create(from, to, prod));
        }
        #endregion
    }


    /// <summary>
    /// Draws a plan image scaled into a rectangle computed from the current coordinate, then
    /// strokes a border around it.
    /// </summary>
    public class ImageDrawer : ShapeDrawer
    {
        /// <summary>
        /// The rectangle is replaced on every draw by the helper's result. The instance made in the
        /// constructor only serves until the first draw.
        /// </summary>
        private RectF _rect;

        public ImageDrawer()
        {
            _rect = new RectF();
        }

        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            // The view option hides all plan images. A missing bitmap also skips drawing.
            if (!DrawerManager.ViewOption.PlanImageVisible)
                return;

            IDrawImage drawImage = shape as IDrawImage;
            Bitmap planImageBitmap = Utilities.DrawImageManager.GetBitmap(drawImage);

            if (planImageBitmap == null)
                return;

            _rect = Utilities.DrawImageHelper.GetDrawImageRect(drawImage, coordinate);
            canvas.Save();

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);

            // A null source rectangle makes Android scale the entire bitmap into the destination
            // rectangle.
            canvas.DrawBitmap(planImageBitmap, null, _rect, Paint);

            // The border is drawn after the bitmap so it lies on top. It uses the image stroke
            // paint, which replaces the default paint set for the bitmap.
            DrawerManager.DrawScheme.SetImageStrokePaint(Paint);
            canvas.DrawRect(_rect, Paint);

            canvas.Restore();
        }
    }
}
