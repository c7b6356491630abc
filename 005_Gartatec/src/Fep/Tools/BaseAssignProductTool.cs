/*
 * Base for drag-to-assign tools that carry one product given on entry. Enter takes the product
 * from the first argument, leaving it null if that argument is not an IProduct. A two-finger pan
 * is routed to the ordinary Pan handler, and CancelAssign ends the tool and redraws.
 */
using Gartatec.Droid.Gestures;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Android.Graphics;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Tools
{
    public class BaseAssignProductTool : DiagramTool
    {
        protected Point2d? _devicePoint = null;
        protected IProduct _product;
        protected float _indicatorSize;
        protected Path _path = null;

        public BaseAssignProductTool(ToolManager toolManager)
            : base(toolManager)
        {
            // 30 dp converted to pixels, shared by subclasses that draw an indicator.
            _indicatorSize = DeviceUtil.Dip2Px(Host.Activity, 30);
            _path = new Path();
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            if (args != null && args.Length > 0)
            {
                _product = args[0] as IProduct;
            }
        }

        public override void DoublePan(PanGestureRecognizer gestureRecognizer)
        {
            Pan(gestureRecognizer);
        }

        protected void CancelAssign()
        {
            Finish();
            RefreshToolView();
        }
    }
}
