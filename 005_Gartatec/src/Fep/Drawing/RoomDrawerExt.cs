/*
 * Extension methods that paint a room onto an Android canvas in layers: wall sections or a floor
 * outline, then the floor with its plan regions, wiring and part counts, then floor levels, doors
 * and the label, and finally dimensions on top. Each layer checks DrawerManager.ViewOption flags
 * at draw time, and an inactive room skips its assignment layers. DrawWalls separately draws a
 * prism's walls, each under its own canvas transform taken from the layer context's wall layouts.
 * BoundingRect chooses between the wall-section frame and the floor region for the room's extent.
 */
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Drawing
{
    public static class RoomDrawerExt
    {
        public static void Draw(this IRoom room, Canvas canvas, Coordinate coordinate, Paint paint, bool isSelected = false)
        {
            // Dimensions are drawn after the shape so they sit on top of it. The same paint goes
            // to both calls and is restyled inside each.
            room.DrawShape(canvas, coordinate, isSelected, paint);
            room.DrawDimension(canvas, coordinate, paint);
        }

        public static void DrawWalls(this IPrism prism, Canvas canvas, ViewModels.LayerContext layerContext)
        {
            // Layouts are matched to walls by position, so the list must hold at least as many
            // entries as prism.Walls, in the same order.
            var layouts = layerContext.GetPrismWallsLayout(prism);
            var index = 0;
            var coordinate = layerContext.Coordinate;
            foreach (var wall in prism.Walls)
            {
                // Save and Restore bracket each wall so that one wall's matrix does not carry over
                // into the next. Markups and highlighters are drawn inside the same transform, so
                // they follow the wall.
                canvas.Save();
                canvas.Concat(layouts[index++].ToMatrix());
                wall.Draw(canvas, coordinate);
                if (DrawerManager.ViewOption.MarkupVisible)
                    wall.Markups.Draw(canvas, coordinate);
                if (DrawerManager.ViewOption.HighlighterVisible)
                    wall.Highlighters.Draw(canvas, coordinate);
                canvas.Restore();
            }
        }

        static void DrawFloor(Canvas canvas, FepModel.IFepFloor floor,
            Coordinate coordinate, bool isSelected)
        {
            var isActive = (floor.Parent as IRoom).IsActive;
            canvas.Save();
            // When the floor has a self-coving size and self-coving is hidden, drawing is clipped
            // to the floor region and anything outside it is cut off. A selected room is not
            // clipped. The Restore at the end removes the clip.
            if (floor.SelfCovingSize.HasValue)
                if (!DrawerManager.ViewOption.SelfCovingVisible && !isSelected)
                    canvas.ClipPath(ShapeDrawHelper.CreatePath(floor.GeoRegion, coordinate));
            floor.PlanRegions.Draw(canvas, coordinate);
            // 配線表示
            if (DrawerManager.ViewOption.LinearAssignmentVisible &&
                DrawerManager.ViewOption.AssignmentVisible && isActive)
                floor.FloorLines.Draw(canvas, coordinate);
            // 部品数表示
            if (DrawerManager.ViewOption.AssignmentVisible &&
                DrawerManager.ViewOption.CountAssignmentVisible && isActive)
                floor.PlanCounts.Draw(canvas, coordinate);
            floor.DrawAnnotationArea(canvas, coordinate);
            canvas.Restore();
        }

        public static void DrawShape(this IRoom room, Canvas canvas, Coordinate coordinate, bool isSelected, Paint paint)
        {
            // The call order sets the stacking: wall sections first, then the floor over them,
            // then floor levels and doors, and the label last so it stays readable.
            room.DrawWallSection(canvas, coordinate, paint);
            DrawFloor(canvas, room.Floor as FepModel.IFepFloor, coordinate, isSelected);

            // 床レベル
            foreach (var elv in room.FloorElevations)
                elv.Draw(canvas, coordinate);

            // Only wall units that are doors are drawn here; other kinds of wall unit are skipped.
            foreach (var wu in room.OwnWallUnits)
            {
                if (wu is IDoor door)
                {
                    door.Draw(canvas, coordinate);
                }
            }
            DrawLabel(canvas, room, coordinate, paint);
        }

        static void DrawLabel(Canvas canvas, IRoom room, Coordinate coordinate, Paint paint)
        {
            var loc = coordinate.LogicalToDevice(room.LabelPosition);
            var label = room.Label;
            // 同一図形の数を取得
            var dup = Shape.GetDuplication(room);
            // For example, label "A" with a duplication count of 3 becomes "A (x3)", while a count
            // of 0 or 1 leaves it unchanged. The camera mark goes on the same line.
            if (dup > 1)
                label += $" (x{dup})";
            // 写真付きの場合は台紙のアイコンを表示する
            if (room.Photos.Count > 0)
                label += " 📷";

            DrawUtil.DrawLabel(canvas, label, (float)loc.X, (float)loc.Y,
                coordinate, room.IsActive, paint);
        }

        public static void DrawWallSection(this IRoom room, Canvas canvas,
            Coordinate coordinate, Paint paint)
        {
            // With no wall sections nothing is drawn, not even the fallback outline below.
            if (room.WallSections is null)
                return;

            var drawOption = DrawerManager.ViewOption;
            if (drawOption.WallSectionVisible)
                room.WallSections.Draw(canvas, coordinate);
            else
            {
                // Fallback: trace the floor region outline in the wall stroke style.
                // SetWallStrokePaint restyles the caller's paint, so later uses of that paint
                // inherit the style.
                var path = new Path();
                ShapeDrawHelper.BuildPath(room.Floor.GeoRegion, path, coordinate);
                DrawerManager.DrawScheme.SetWallStrokePaint(paint);
                canvas.DrawPath(path, paint);
            }
        }

        public static void DrawDimension(this IRoom room, Canvas canvas,
            Coordinate coordinate, Paint paint)
        {
            DrawUtil.DrawDimension(canvas, room.Floor.GeoRegion, coordinate,
                room.IsActive, paint);
        }

        public static void DrawFloorLineDeleteHandle(this IRoom room, Canvas canvas,
            Coordinate coordinate, List<int> excludeHandle)
        {
            // excludeHandle holds indices into the handle list, and handles at those positions are
            // skipped. For example, excluding {1} from three handles draws handles 0 and 2.
            var handle = HandleHelper.GetRoomFloorLineDeleteHandle(room);

            for (int i = 0; i < handle.Count; i++)
            {
                if (excludeHandle.Contains(i)) continue;
                handle[i].Draw(canvas, coordinate);
            }
        }

        /// <summary>
        /// 外形矩形を返す。壁出っ張り領域を認める場合は外壁外周線の外接矩形を返す。
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static Rect2d BoundingRect(this IRoom room)
        {
            // The frame is used only when it is a Polygon2dObj with positive signed area. A zero
            // or negative area falls back to the floor region's bounds.
            if (room.WallSectionFrame is Polygon2dObj p && p.SignedArea > 0)
                return p.BoundingRect;
            return room.Floor.GeoRegion.BoundingRect;
        }
    }
}
