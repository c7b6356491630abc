/*
 * Routes the drawing of a shape, or of each shape in a sequence, to the drawer that DrawerManager
 * returns for its runtime type.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    // シェイプ描画系拡張メソッド
    public static class ShapeDrawerExtensions
    {
        public static void Draw(this IShape shape, Canvas canvas, Coordinate coordinate)
        {
            // The lookup uses the concrete runtime type, not the static type. When no drawer is
            // returned, the null-conditional call skips the shape silently.
            DrawerManager.GetDrawer(shape.GetType())
                ?.Draw(canvas, shape, coordinate);
        }

        public static void DrawSelected(this IShape shape, Canvas canvas,
            ViewModels.LayerContext layerContext)
        {
            DrawerManager.GetDrawer(shape.GetType())
                ?.DrawSelected(canvas, shape, layerContext);
        }

        public static void DrawHighlight(this IShape shape, Canvas canvas,
            ViewModels.LayerContext layerContext)
        {
            DrawerManager.GetDrawer(shape.GetType())
                ?.DrawHighlight(canvas, shape, layerContext);
        }

        /// <summary>
        /// Shapes are drawn in enumeration order, so later items paint over earlier ones. There is
        /// no sequence version of DrawHighlight.
        /// </summary>
        public static void Draw<T>(this IEnumerable<T> shapes, Canvas canvas,
            Coordinate coordinate) where T : IShape
        {
            foreach (var item in shapes)
                Draw(item, canvas, coordinate);
        }

        public static void DrawSelected<T>(this IEnumerable<T> shapes, Canvas canvas,
            ViewModels.LayerContext layerContext) where T : IShape
        {
            foreach (var item in shapes)
                DrawSelected(item, canvas, layerContext);
        }
    }
}
