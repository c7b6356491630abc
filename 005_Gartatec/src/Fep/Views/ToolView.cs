/*
 * Base drawing surface for tools: each frame draws the base view, then every pushed tool and the
 * current tool, then a product summary for the selected layer. It holds the currently tapped
 * shape, reports each assignment to one callback, and gives subclasses the host's Coordinate and a
 * Paint that they share.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Fep.App;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using View = Android.Views.View;

namespace Gartatec.Fep.Views
{
    public class ToolView : BaseToolView
    {
        private IShape _tapShape;
        /// <summary>
        /// A public delegate field, so assigning it replaces any earlier callback.
        /// </summary>
        public Action<IShape> OnTapShapeChanged;

        public IShape TapShape
        {
            get { return _tapShape; }
            set
            {
                // No equality check: setting the same shape again still invokes the callback.
                _tapShape = value;
                OnTapShapeChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// Created in Initialize; subclasses reconfigure this one Paint for their own drawing.
        /// </summary>
        protected Paint _paint;

        protected Coordinate Coordinate => ToolManager.Host.Coordinate;

        /// <summary>
        /// Offset handed to the product summary drawing as its X and Y.
        /// </summary>
        public Point2d ProdocutSummaryOffset { get; set; }

        public ToolView(Context context) : base(context)
        {
        }

        public ToolView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ToolView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        public ToolView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override void Initialize(Context context)
        {
            base.Initialize(context);
            _paint = new Paint();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            DrawTool(canvas);
            DrawProductSummary(canvas, _paint);
        }

        private void DrawTool(Canvas canvas)
        {
            // Pushed tools are drawn first and the current tool last, so it appears on top.
            foreach (var pushTool in ToolManager.GetPushedTools())
                pushTool.Draw(canvas);
            ToolManager.CurrentTool.Draw(canvas);
        }

        private void DrawProductSummary(Canvas canvas, Paint paint)
        {
            var modelContext = (ToolManager.Host as IModelToolHost).ModelContext;
            // No summary is drawn until the host has a model context.
            if (modelContext == null) return;
            LayerDrawer.DrawProductSummary(modelContext.SelectedLayer.Layer, Context, paint, canvas, modelContext.GetEstimateArea(), (float)ProdocutSummaryOffset.X, (float)ProdocutSummaryOffset.Y);
        }

        /// <summary>
        /// Clears the tap shape, which invokes OnTapShapeChanged with null, and requests a redraw.
        /// </summary>
        public void UnSelectTapShape()
        {
            TapShape = null;
            Invalidate();
        }
    }
}
