/*
 * Base class for per-shape drawers. The public Draw, DrawSelected and DrawHighlight methods reject
 * null arguments and then call protected hooks that subclasses override. Each instance owns one
 * Paint and one Path that persist across calls, so a subclass must restyle the paint and reset the
 * path before each use. The selected and highlight hooks do nothing unless they are overridden.
 */
using System;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    public abstract class ShapeDrawer
    {
        /// <summary>
        /// Created once per drawer and reused, so its style is whatever the last draw left behind.
        /// </summary>
        protected Paint Paint { get; private set; }
        protected Path ReusePath { get; private set; }

        public ShapeDrawer()
        {
            Paint = new Paint();
            ReusePath = new Android.Graphics.Path();
        }

        protected abstract void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate);

        public void Draw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            if (canvas is null)
                throw new ArgumentNullException(nameof(canvas));
            if (shape is null)
                throw new ArgumentNullException(nameof(shape));
            if (coordinate is null)
                throw new ArgumentNullException(nameof(coordinate));

            DoDraw(canvas, shape, coordinate);
        }

        /// <summary>
        /// Default no-op, so a drawer without an override draws nothing for the selected state.
        /// </summary>
        protected virtual void DoDrawSelected(Canvas canvas, IShape shape,
            ViewModels.LayerContext layerContext)
        { }

        public void DrawSelected(Canvas canvas, IShape shape, ViewModels.LayerContext layerContext)
        {
            if (canvas is null)
                throw new ArgumentNullException(nameof(canvas));
            if (shape is null)
                throw new ArgumentNullException(nameof(shape));
            if (layerContext is null)
                throw new ArgumentNullException(nameof(layerContext));

            DoDrawSelected(canvas, shape, layerContext);
        }

        protected virtual void DoDrawHighlight(Canvas canvas, IShape shape,
            ViewModels.LayerContext layerContext)
        { }

        public void DrawHighlight(Canvas canvas, IShape shape,
            ViewModels.LayerContext layerContext)
        {
            if (canvas is null)
                throw new ArgumentNullException(nameof(canvas));
            if (shape is null)
                throw new ArgumentNullException(nameof(shape));
            if (layerContext is null)
                throw new ArgumentNullException(nameof(layerContext));

            DoDrawHighlight(canvas, shape, layerContext);
        }
    }
}
