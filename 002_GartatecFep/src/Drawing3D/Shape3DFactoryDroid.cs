/*
 * Supplies the Android-side appearance of 3D surfaces for the base shape factory. Each override
 * returns a TextureInfo, an Android Color, or a WindowBackground marker. Floors and walls first
 * try a rendered texture from TextureUtil and fall back to the display colour of their first
 * assigned product. Doors get a fixed colour, and windows get a colour or the marker depending on
 * IsShowWindow. Stairways are mapped step by step to tread and rise colours taken from area
 * assignments. The static flags are process-wide switches, and TextureUtil also reads
 * IsToUseTexture.
 */
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Drawing3D;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel3D.ShapeConvert;
using Gartatec.Fep.Model;
using Android.Graphics;
using System;
using Gartatec.Fep.Views;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Drawing3D
{
    public class Shape3DFactoryDroid : Shape3DFactory
    {
        /// <summary>
        /// When false, windows get the WindowBackground marker instead of a solid colour.
        /// </summary>
        public static bool IsShowWindow { get; set; } = false;

        /// <summary>
        /// Read by TextureUtil.CreateImage; when false, no textures are rendered, so floors and
        /// walls fall back to product colours or null.
        /// </summary>
        public static bool IsToUseTexture { get; set; } = true;

        public Shape3DFactoryDroid()
        {

        }

        /// <summary>
        /// A texture is used when any plan region has a product; otherwise only the first plan
        /// region's first product is consulted for a colour.
        /// </summary>
        protected override object GetImageInFloor(IFloor floor)
        {
            var img = TextureUtil.GetFloorImage(floor);
            if (img != null) return img;

            var planRegions = (floor as IFepFloor).PlanRegions;
            if (planRegions != null && planRegions.Count > 0)
            {
                var assign = planRegions.FirstOrDefault().AreaAssignment;
                var prod = assign?.FirstProduct;
                if (prod != null)
                {
                    return prod.DisplayColor.ToColor();
                }
            }

            // Reaching this point means both the texture and the colour lookup failed, so img is
            // null here.
            return img;
        }

        /// <summary>
        /// The colour fallback follows only the first layer, its first region, and that region's
        /// first plan region.
        /// </summary>
        protected override object GetImageInWallInner(IWall wall)
        {
            var img = TextureUtil.GetWallImage(wall);
            if (img != null) return img;

            var layer = wall.WallLayers.FirstOrDefault();
            if (layer != null)
            {
                var regions = layer.Regions;
                if (regions != null && regions.Count > 0)
                {
                    var region = regions.FirstOrDefault() as IFepWallLayerRegion;
                    if (region != null && region.PlanRegions.Count() > 0)
                    {
                        // Takes the first product that GetShapeAssignProduct returns for that plan
                        // region.
                        var assigns = ShapeHelper.GetShapeAssignProduct(region.PlanRegions[0]);
                        if (assigns != null && assigns.Count > 0)
                        {
                            return assigns[0].DisplayColor.ToColor();
                        }
                    }
                }
            }

            return img;
        }

        /// <summary>
        /// Every door gets the same opaque colour, with alpha 255.
        /// </summary>
        protected override object GetImageInDoor(IDoor door)
        {
            return new Android.Graphics.Color(182, 155, 76, 255);
        }

        protected override object GetImageInWindow(IWindow window)
        {
            if (IsShowWindow)
            {
                return new Android.Graphics.Color(60, 157, 255, 255);
            }
            else
            {
                return new WindowBackground();
            }
        }

        /// <summary>
        /// Tread colours are keyed by step, and rise colours are keyed by the step that owns the
        /// stair line. Stringers always come back null. A null colour leaves no entry, and a step
        /// met again overwrites its earlier entry through the indexer.
        /// </summary>
        protected override void GetImageInStairway(IFepStairway stairway, out Dictionary<IStairStep, object> bmpTreads, out Dictionary<IStairStep, object> bmpRises, out object bmpStringerLhs, out object bmpStringerRhs)
        {
            bmpTreads = new Dictionary<IStairStep, object>();
            bmpRises = new Dictionary<IStairStep, object>();
            bmpStringerLhs = null;
            bmpStringerRhs = null;

            var regions = stairway.StairRegions;

            // Both dictionaries are shared across all regions, so a step that appears in several
            // regions keeps the colour from the last one.
            foreach (var region in regions)
            {
                IEnumerable<IShape> shapes = stairway.GetStairRegionSource(region);
                if (stairway.CoveringStyle == StairCoveringStyle.Waterfall)
                {
                    // For Waterfall, steps are reversed and each step is followed by its tread
                    // line, so every step yields both a tread and a rise entry.
                    shapes = shapes.OfType<IStairStep>().Reverse<IStairStep>().SelectMany((s) => { return new IShape[] { s, s.TreadLine }; });
                }
                foreach (var shape in shapes)
                {
                    if (shape is IStairStep)
                    {
                        var s = shape as IStairStep;
                        var color = PlanRegionDrawer.GetAssignmentColor((s as IFepStairStep).PlanRegion.AreaAssignment);
                        if (color != null)
                        {
                            bmpTreads[s] = color;
                        }
                    }
                    else if (shape is IStairLine)
                    {
                        // The rise entry is keyed by the parent step rather than the line, which
                        // matches the key used for treads.
                        var step = shape.GetParentShape<IFepStairStep>();
                        IAssignment assign = null;
                        // The rise colour comes from the rise region for TreadAndRise, and for the
                        // extra top rise in Fullwrap style. Otherwise it comes from the step's own
                        // plan region.
                        if (step.IsExtraTopRise && stairway.CoveringStyle == StairCoveringStyle.Fullwrap)
                        {
                            assign = step.RiseRegion.AreaAssignment;
                        }
                        else if (stairway.CoveringStyle == StairCoveringStyle.TreadAndRise)
                        {
                            assign = step.RiseRegion.AreaAssignment;
                        }
                        else
                        {
                            assign = step.PlanRegion.AreaAssignment;
                        }

                        var color = PlanRegionDrawer.GetAssignmentColor(assign);

                        if (color != null)
                        {
                            bmpRises[step] = color;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty type whose instances serve only as a marker value returned by GetImageInWindow.
        /// </summary>
        public class WindowBackground
        {


        }


    }
}
