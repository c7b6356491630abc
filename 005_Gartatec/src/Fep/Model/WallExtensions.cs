/*
 * Lays out a prism's walls, or a stairway's plan regions, as a block of flat views to the right of
 * the floor or stairway plan, and computes the bounds of plan plus block. GetPrismWallsLayout and
 * GetStairWallsLayout return one translation Matrix per wall or region, in enumeration order.
 * GetElevationMatrix picks one of those matrices by index. The two bounds methods repeat the same
 * sizing arithmetic without building matrices, so the 250-unit margin and the row rules must stay
 * in step between each layout method and its bounds counterpart.
 */
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.GeometryLib;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Model
{
    public static class WallExtensions
    {
        /// <summary>
        /// Returns null for a null prism and an empty list for a prism with no walls; otherwise it
        /// returns one matrix per wall, in the order prism.Walls enumerates them.
        /// </summary>
        public static List<Matrix> GetPrismWallsLayout(this IPrism prism, Coordinate coordinate)
        {
            if (prism == null)
            {
                return null;
            }

            int count = prism.Walls.Count();
            if (count == 0)
            {
                return new List<Matrix>();
            }
            
            // Spacing between walls in a row and between rows, in logical units; the same value
            // separates the block from the floor plan.
            double margin = 250;
            double width = 0;
            double height = 0;

            List<Size2d> sizes = new List<Size2d>();
            foreach (IWall wall in prism.Walls)
            {
                var size = wall.GeoRegion.BoundingRect.Size;
                sizes.Add(size);

                // height holds the largest wall width, not height, and it sets the lower limit for
                // the row width below.
                height = Math.Max(size.Width, height);
                width += size.Width;
            }

            // The target row width aims at a roughly square block: total width over the square
            // root of the count. With four walls each 1000 wide, 4000 / 2 = 2000, and the max with
            // 1000 plus 0.1 gives 2000.1; since 1000 + 250 + 1000 exceeds that, each of those
            // walls gets its own row.
            double rowWidth = width / Math.Sqrt(count);
            rowWidth = Math.Max(height, rowWidth) + 0.1;

            List<Vector2d> offsets = new List<Vector2d>();
            // rx is the running x in the current row (widths plus margins), ry the running y,
            // which moves down (negative) row by row, h the tallest wall of the current row, and
            // sIndex the first wall of that row.
            double rx = 0d;
            double ry = 0d;
            double h = 0d;
            int sIndex = 0;
            double maxRowWidth = 0d;
            for (int i = 0; i < sizes.Count; i++)
            {
                Size2d size2d = sizes[i];
                // A row closes when the next wall would overflow it or when the last wall is
                // reached; in the overflow case the wall at i is not placed yet.
                if (rx + size2d.Width > rowWidth || i == sizes.Count - 1)
                {
                    // Moving ry down by the row height first makes each offset the bottom edge of
                    // its row; the last row also counts the last wall's height, since that wall
                    // joins it.
                    ry -= i == sizes.Count - 1 ? Math.Max(h, size2d.Height) : h;
                    double rowX = 0f;
                    if (i == sizes.Count - 1)
                    {
                        // The last wall stays in the current row even if it overflows; rowWidth
                        // widens to match, and i is bumped so the loop below includes it.
                        if (rx + size2d.Width > rowWidth)
                        {
                            rowWidth = rx + size2d.Width;
                        }
                        i++;
                    }
                    // Walls sIndex..i-1 get offsets left to right, with margins between them but
                    // none after the last, so rowX ends at the row's used width.
                    for (int index = sIndex; index < i; index++)
                    {
                        offsets.Add(new Vector2d(rowX, ry));
                        rowX += sizes[index].Width;
                        if (index != i - 1)
                        {
                            rowX += margin;
                        }
                    }
                    maxRowWidth = Math.Max(maxRowWidth, rowX);
                    // After the last-wall case i equals sizes.Count, so this test holds for every
                    // row and ry ends one margin below the bottom row.
                    if (i != sizes.Count - 1)
                    {
                        ry -= margin;
                    }
                    sIndex = i;
                    rx = 0f;
                    h = 0f;
                    // Stepping i back makes the loop revisit the wall that overflowed, so it
                    // starts the next row; after the last row this instead ends the loop.
                    i--;
                }
                else
                {
                    h = Math.Max(h, size2d.Height);
                    rx += size2d.Width + margin;
                }
            }

            List<Matrix> matrices = new List<Matrix>();
            Rect2d bounds = prism.Floor.GeoRegion.BoundingRect;
            // The maxRowWidth/2 terms cancel, so the block's left edge sits one margin right of
            // the floor's bounding rect; ry is negative, so subtracting ry/2 raises the top by
            // half the block height, centering the block vertically on the floor.
            Vector2d position = bounds.Center + new Vector2d(bounds.Width / 2f + margin + maxRowWidth / 2f, 0f) - new Point2d(maxRowWidth / 2f, ry / 2f);
            for (int i = 0; i < offsets.Count; i++)
            {
                Vector2d item = offsets[i] + position;
                // y is negated because logical y grows upward while canvas y grows downward.
                double x = coordinate.LogicalToDevice(item.I);
                double y = -coordinate.LogicalToDevice(item.J);
                // Each matrix is a pure translation: identity rotation and scale, offset by the
                // device position.
                Matrix matrix = new Matrix2d(1.0, 0.0, 0.0, 1.0, x, y).ToMatrix();
                matrices.Add(matrix);
            }
            return matrices;
        }

        /// <summary>
        /// Finds the deck's index in elevation.Walls and returns the layout matrix at that index,
        /// which relies on Walls enumerating in the same order here as inside GetPrismWallsLayout.
        /// An identity Matrix comes back when the deck is not a wall or is not among the walls.
        /// </summary>
        public static Matrix GetElevationMatrix(this IElevation elevation, Coordinate coordinate)
        {
            if (elevation.Deck is IWall deckWall)
            {
                List<Matrix> prismWallsLayout = GetPrismWallsLayout(elevation, coordinate);
                List<IWall> walls = elevation.Walls.ToList();
                for (int i = 0; i < walls.Count(); i++)
                {
                    if (walls[i] == deckWall)
                    {
                        return prismWallsLayout[i];
                    }
                }
            }
            return new Matrix();
        }

        /// <summary>
        /// Repeats the row breaking of GetPrismWallsLayout to size the wall block, then unions that
        /// block with the room's bounds from GetBounds.
        /// </summary>
        public static Rect2d RoomAndWallsBound(this IPrism room, Coordinate coordinate)
        {
            int margin = 250;
            double width = 0f;
            double height = 0f;
            double currentRowWidth = 0f;
            List<Size2d> sizes = new List<Size2d>();
            foreach (IWall wall in room.Walls)
            {
                Size2d size = wall.GeoRegion.BoundingRect.Size;
                sizes.Add(size);
                height = Math.Max(size.Width, height);
                width += size.Width;
            }
            double rowWidth = width / Math.Sqrt(room.Walls.Count());
            rowWidth = Math.Max(height, rowWidth) + 0.1;
            double totalHeight = 0d;
            for (int i = 0; i < sizes.Count; i++)
            {
                Size2d size2d = sizes[i];
                if (currentRowWidth + size2d.Width > rowWidth || i == sizes.Count - 1)
                {
                    if (i == sizes.Count - 1)
                    {
                        if (currentRowWidth + size2d.Width > rowWidth)
                        {
                            rowWidth = currentRowWidth + size2d.Width;
                        }
                        i++;
                    }
                    currentRowWidth = 0f;
                    i--;
                    // Rows after the first add a margin before their height; the height added is
                    // that of the wall at the break point.
                    if (totalHeight != 0f)
                    {
                        totalHeight += margin;
                    }
                    totalHeight += size2d.Height;
                }
                else
                {
                    currentRowWidth += size2d.Width + margin;
                }
            }

            Rect2d boundsForStairway = ((IShape)room).GetBounds(coordinate);
            Point2d point = new Point2d(boundsForStairway.Center.X + boundsForStairway.Width / 2f + margin, boundsForStairway.Center.Y - totalHeight / 2f);
            // The Rect2d arguments are left, top, right, bottom, with top the larger y: the block
            // starts one margin right of the room bounds and is centered on them vertically.
            Rect2d item = new Rect2d(point.X, point.Y + totalHeight, point.X + rowWidth, point.Y);

            var wallsBounds = boundsForStairway.ToRect();
            wallsBounds.Union(item.ToRect());
            return wallsBounds.ToRect2d();
        }

        /// <summary>
        /// Stacks stair regions in a single column, top to bottom; returns null for a null stairway
        /// and an empty list when it has no regions.
        /// </summary>
        public static List<Matrix> GetStairWallsLayout(this IFepStairway stairway, Coordinate coordinate)
        {
            if (stairway == null)
            {
                return null;
            }
            if (stairway.StairRegions.Count() == 0)
            {
                return new List<Matrix>();
            }

            double gap = 250f;
            double margin = 250;
            double maxWidth = 0f;
            List<Size2d> sizes = new List<Size2d>();
            foreach (IStairPlanRegion stairPlanRegion in stairway.StairRegions)
            {
                Size2d size = stairPlanRegion.GeoRegion.BoundingRect.Size;
                sizes.Add(size);
                maxWidth = Math.Max(size.Width, maxWidth);
            }
            List<Vector2d> offsets = new List<Vector2d>();
            double positionX = 0d;
            double positionY = 0d;
            double columnX = 0d;
            for (int i = 0; i < sizes.Count; i++)
            {
                Size2d size2d = sizes[i];
                // positionX is the running y: each region moves it down by its height plus margin,
                // so offset i is the bottom of region i. With heights 1000 and 500 the offsets are
                // y = -1250 and -2000.
                positionX -= size2d.Height + margin;
                offsets.Add(new Vector2d(columnX, positionX));
            }

            List<Matrix> matrices = new List<Matrix>();
            Rect2d boundsForStairway = StairwayHelper.GetBounds(stairway);
            // positionY stays 0, so the column's left edge is gap right of the stairway bounds,
            // and subtracting the negative positionX/2 centers the column vertically on the
            // stairway.
            Vector2d position = (boundsForStairway.Center + new Vector2d(boundsForStairway.Width / 2f + gap + positionY / 2f, 0)) - new Point2d(positionY / 2f, positionX / 2f);
            for (int i = 0; i < offsets.Count; i++)
            {
                Vector2d item = offsets[i] + position;
                double x = coordinate.LogicalToDevice(item.I);
                double y = -coordinate.LogicalToDevice(item.J);
                Matrix matrix = new Matrix2d(1.0, 0.0, 0.0, 1.0, x, y).ToMatrix();
                matrices.Add(matrix);
            }
            return matrices;
        }

        public static Rect2d StairwayAndWallsBound(this IFepStairway stairway)
        {
            int margin = 250;
            double width = 0f;
            double height = 0f;
            double maxWidth = 0f;
            Rect2d boundsForStairway = StairwayHelper.GetBounds(stairway);

            foreach (IStairPlanRegion stairPlanRegion in stairway.StairRegions)
            {
                maxWidth = Math.Max(maxWidth, stairPlanRegion.GeoRegion.BoundingRect.Size.Width);
                height += stairPlanRegion.GeoRegion.BoundingRect.Size.Height + margin;
            }

            // The block width is the widest region plus a margin on each side; the height is each
            // region's height plus one margin, summed.
            width = maxWidth + margin * 2;

            Point2d point = new Point2d(boundsForStairway.Center.X + boundsForStairway.Width / 2f + margin, boundsForStairway.Center.Y - height / 2f);
            Rect2d item = new Rect2d(point.X, point.Y + height, point.X + width, point.Y);

            var wallsBounds = boundsForStairway.ToRect();
            wallsBounds.Union(item.ToRect());
            return wallsBounds.ToRect2d();
        }
    }
}
