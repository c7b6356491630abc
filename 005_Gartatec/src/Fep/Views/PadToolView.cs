/*
 * A ToolView that takes data dragged in from elsewhere (a template shape, a product or a UInt16
 * room id) and turns it into a pushed editing tool. StartDrag chooses and pushes the tool; only if
 * that succeeds do StartDrag, OnDrag and EndDrag remap each event into view coordinates and pass
 * it to the base touch handling, while real touches are swallowed until EndDrag. It also draws a
 * round info button at the tapped shape's centre and hit-tests it with a 10 dp margin. Product
 * drops are first checked against the model, and a message dialog explains refusals.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Resource = Gartatec.ValvoLio.Resource;

namespace Gartatec.Fep.Views
{
    public class PadToolView : ToolView,IDragableView
    {
        /// <summary>
        /// Selected layer of the host's model context; the host must implement IModelToolHost.
        /// </summary>
        private LayerContext LayerContext => (ToolManager.Host as IModelToolHost).ModelContext.SelectedLayer;
        /// <summary>
        /// True from a successful StartDrag until EndDrag has delivered its event.
        /// </summary>
        private bool _isPerformingDrag;
        Bitmap _infoBitmap;
        /// <summary>
        /// Half the info icon's width in pixels, used as the circle radius and as the half-size of
        /// the button square.
        /// </summary>
        float _radius;

        /// <summary>
        /// Square of side 2 * _radius around the shape centre; for a wall shape it is mapped
        /// through the wall matrix so it follows the wall. E.g. centre (100,50) with radius 12
        /// gives (88,38)-(112,62) before any wall mapping.
        /// </summary>
        private RectF InfoButtonBounds
        {
            get
            {
                var point = ShapeDrawHelper.GetShapeCenter(TapShape, Coordinate);
                var x = (float)point.X;
                var y = (float)point.Y;
                var destBounds = new RectF(x - _radius, y - _radius, x + _radius, y + _radius);
                if (TapShape is IWall)
                {
                    var wallMatrix = (TapShape as IWall).GetWallMatrix(LayerContext);
                    wallMatrix.MapRect(destBounds);
                }

                return destBounds;
            }
        }

        private readonly int[] _location = new int[2];
        public PadToolView(Context context) : base(context)
        {
        }

        public PadToolView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PadToolView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        public PadToolView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override void Initialize(Context context)
        {
            base.Initialize(context);
            _infoBitmap = BitmapHelper.FromResource(Context, Resource.Drawable.ic_info_white_24dp);
            // E.g. a 48 px wide bitmap gives a 24 px radius.
            _radius = _infoBitmap.Width / 2F;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // While a drag runs, real touches are consumed so only the remapped drag events reach
            // the tool.
            if (_isPerformingDrag) return true;
            return base.OnTouchEvent(e);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            DrawInfoButton(canvas);
        }

        /// <summary>
        /// The point is logical, so it is converted to device pixels before testing against the
        /// bounds widened by 10 dp on each side; Contains returns a positive value when the point
        /// is inside.
        /// </summary>
        public bool IsClickInfoButtonBounds(Point2d point)
        {
            if (TapShape == null) return false;
            var p = Coordinate.LogicalToDevice(point);
            var delta = DeviceUtil.Dip2Px(Context, 10);
            var rect = InfoButtonBounds.ToRect2d();
            rect.Inflate(delta);
            return rect.Contains(p) > 0;
        }

        private void DrawInfoButton(Canvas canvas)
        {
            if (TapShape == null) return;
            var bounds = InfoButtonBounds;
            // Draws a half-transparent (alpha 128) dark gray disk, then the icon at full opacity
            // with its top-left at the bounds' corner.
            DrawerManager.DrawScheme.SetDefaultFillPaint(_paint);
            _paint.Color = Color.DarkGray;
            _paint.Alpha = 128;
            canvas.DrawCircle(bounds.CenterX(), bounds.CenterY(), _radius, _paint);
            _paint.Color = Color.Black;
            _paint.Alpha = 255;
            canvas.DrawBitmap(_infoBitmap, bounds.Left, bounds.Top, _paint);
        }

        public void StartDrag(object data, MotionEvent e)
        {
            // Drag mode starts only when a tool was pushed; otherwise later OnDrag and EndDrag
            // calls do nothing.
            if (PushToolByData(data))
            {
                _isPerformingDrag = true;
                var e2 = ObtainMotionEvent(e);
                // Calls the base handler directly, bypassing this class's override, which would
                // swallow the event once the flag is set.
                base.OnTouchEvent(e2);
            }
        }

        public void OnDrag(MotionEvent e)
        {
            if (_isPerformingDrag)
            {
                var e2 = ObtainMotionEvent(e);
                base.OnTouchEvent(e2);
            }
        }

        public void EndDrag(MotionEvent e)
        {
            if (_isPerformingDrag)
            {
                var e2 = ObtainMotionEvent(e);
                base.OnTouchEvent(e2);
                // Cleared only after the final event is delivered, so the tool still receives it.
                _isPerformingDrag = false;
            }
        }

        /// <summary>
        /// Chooses by runtime type: shapes go to template tools, products to product tools, a
        /// UInt16 is a room id for AssignCurbsTool; anything else returns false and no drag starts.
        /// </summary>
        private bool PushToolByData(object data)
        {
            if (data is IShape)
            {
                var templateShape = data as IShape;
                return TryPushTemplateTool(templateShape);
            }
            else if (data is IProduct)
            {
                var product = data as IProduct;
                return TryPushProductTool(product);
            }
            else if (data is UInt16)
            {
                var roomId = (UInt16)data;
                ToolManager.Push(typeof(AssignCurbsTool), roomId);
                return true;
            }

            return false;
        }

        private MotionEvent ObtainMotionEvent(MotionEvent e)
        {
            // Raw coordinates are screen-relative; subtracting this view's screen origin makes
            // them view-local, e.g. raw (500,300) with the view at (200,100) gives (300,200).
            // Times, action and meta state are copied over.
            GetLocationOnScreen(_location);
            return MotionEvent.Obtain(e.DownTime, e.EventTime, e.Action, e.RawX - _location[0], e.RawY - _location[1], e.MetaState);
        }

        /// <summary>
        /// Doors and windows get their own tools, any other shape the generic template tool; this
        /// always returns true.
        /// </summary>
        private bool TryPushTemplateTool(IShape data)
        {
            Type toolType;
            if (data is IDoor)
            {
                toolType = typeof(AddDoorTool);
            }
            else if (data is IWindow)
            {
                toolType = typeof(AddWindowTool);
            }
            else
            {
                toolType = typeof(AddTemplateShapeTool);
            }
            var productDatabse = (ToolManager.Host as IModelToolHost).ProductDatabase;
            ToolManager.Push(toolType, data, productDatabse);
            return true;
        }

        private bool TryPushProductTool(IProduct product)
        {
            var host = ToolManager.Host as IModelToolHost;
            // Tile patterns skip the model checks and the product database lookup.
            if (product is ITilePattern)
            {
                ToolManager.Push(typeof(AssignPatternTool), product);
                return true;
            }

            IProduct productToAssign = null;
            // For an IFepModel the product must not conflict with the project and the product
            // database must be loaded; the model then supplies the product to assign, and a null
            // result aborts.
            if (host.ModelContext.Model is IFepModel model)
            {
                if (model.IsConflictWithProject(product))
                {
                    var title = Context.GetString(Resource.String.warning_dialog_title);
                    var message = Context.GetString(Resource.String.product_conflict_warning, product.FepID);
                    ShowMessageDialog(title, message, d => d.Dismiss());
                    return false;
                }
                var productDb = host.ProductDatabase;
                if (productDb == null)
                {
                    var title = Context.GetString(Resource.String.warning_dialog_title);
                    var message = Context.GetString(Resource.String.product_syncing);
                    ShowMessageDialog(title, message, d => d.Dismiss());
                    return false;
                }
                productToAssign = model.GetProductForAssignment(product, productDb);
                if (productToAssign == null)
                {
                    // Only tile products get an explanatory dialog; other null results return
                    // false without a message.
                    if (product is ITileProduct)
                    {
                        var title = Context.GetString(Resource.String.warning_dialog_title);
                        var message = Context.GetString(Resource.String.product_can_not_assign_alone, (product as ITileProduct).FepID);
                        ShowMessageDialog(title, message, d => d.Dismiss());
                    }
                    return false;
                }
            }
            else
            {
                // Other models assign a clone of the dragged product.
                productToAssign = product.Clone();
            }

            Type toolType;
            // The tool comes from the dragged product's AssignType, not from productToAssign; any
            // type other than Linear or Count uses the area tool.
            switch (product.AssignType)
            {
                case AssignType.Linear:
                    toolType = typeof(AssignLinearProductTool);
                    break;
                case AssignType.Count:
                    toolType = typeof(AssignCountProductTool);
                    break;
                default:
                    toolType = typeof(AssignAreaProductTool);
                    break;
            }

            ToolManager.Push(toolType, productToAssign);
            return true;
        }

        private void ShowMessageDialog(string title, string message, Action<Droid.Dialogs.MessageDialogFragment> doneAction)
        {
            // The host activity must be a FragmentActivity, whose fragment manager shows the
            // dialog.
            var activity = ToolManager.Host.Activity as AndroidX.Fragment.App.FragmentActivity;
            Droid.Dialogs.MessageDialogFragment
                .Create(activity, title, message, doneAction)
                .Show(activity.SupportFragmentManager, string.Empty);
        }
    }
}
