/*
 * Draws rooms by calling the room's own Draw, passing false normally and true when selected; a
 * selected room also gets its walls drawn when the wall option is on.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public class RoomDrawer : ShapeDrawer
    {
        protected override void DoDraw(Android.Graphics.Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var room = shape as IRoom;

            room.Draw(canvas, coordinate, Paint, false);
        }

        /// <summary>
        /// Walls are drawn after the room, so they paint over it.
        /// </summary>
        protected override void DoDrawSelected(Android.Graphics.Canvas canvas, IShape shape, LayerContext layerContext)
        {
            var 실 = shape as IRoom;

            실.Draw(canvas, layerContext.Coordinate, Paint, true);

            if (DrawerManager.ViewOption.WallVisible)
            {
                DrawWalls(실, canvas, layerContext);
            }
        }

        private void DrawWalls(IRoom room, Android.Graphics.Canvas canvas, LayerContext layerContext)
        {
            room.DrawWalls(canvas, layerContext);
        }
    }
}
