/*
 * Android view that draws one room scaled and centred to fit inside the view, keeping Margin
 * pixels clear on every side. Each Draw first refits the shared Coordinate with AdjustCoordinate,
 * then draws the room and any doors docked to it with dimensions switched on. The view option push
 * is balanced by the pop at the end. Every constructor calls the virtual Initialize, which
 * subclasses can extend; they can draw with the protected Paint and Coordinate.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
    public class BaseRoomView : View
    {
        private IRoom _room;

        protected Android.Graphics.Paint Paint { get; private set; }

        public IRoom Room
        {
            get
            {
                return _room;
            }
            set
            {
                _room = value;
                Invalidate();
            }
        }

        public Coordinate Coordinate { get; private set; } = new Coordinate();

        public float Margin { get; set; } = 30f;

        public BaseRoomView(Context context) : base(context)
        {
            this.Initialize();
        }

        public BaseRoomView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize();
        }

        public BaseRoomView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.Initialize();
        }

        /// <summary>
        /// Fits the room in two passes, because GetBounds takes the coordinate. Bounds measured at
        /// scale 1 with zero offset give the largest scale that fits both directions; bounds
        /// measured again at that scale give the centring offset. It requires a non-null room,
        /// which Draw checks.
        /// </summary>
        protected void AdjustCoordinate()
        {
            this.Coordinate.Scale = 1.0f;
            this.Coordinate.Offset = new Point2d(0d, 0d);

            var bound = (_room as IShape).GetBounds(Coordinate);
            var bound2 = this.Coordinate.LogicalToDevice(bound).ToRect();

            // Example: view 400x300, margin 30, room bounds 100x50 at scale 1 gives min(340/100,
            // 240/50) = 3.4.
            var scaleVal = (float)System.Math.Min((this.Width - Margin * 2) / bound2.Width(), (this.Height - Margin * 2) / bound2.Height());
            this.Coordinate.Scale = scaleVal;

            bound = (_room as IShape).GetBounds(Coordinate);
            bound2 = this.Coordinate.LogicalToDevice(bound).ToRect();

            // Continuing the example: the bounds become 340x170, leaving no spare width and
            // (240-170)/2 = 35 spare height, so the room starts 30 px in from the left and 65 px
            // down from the top.
            this.Coordinate.Offset = new Point2d(-bound2.Left + Margin + (this.Width - 2 * Margin - bound2.Width()) / 2,
                                                     -bound2.Top + Margin + (this.Height - 2 * Margin - bound2.Height()) / 2);
        }

        protected virtual void Initialize()
        {
            Paint = new Android.Graphics.Paint();
        }

        public override void Draw(Android.Graphics.Canvas canvas)
        {
            // Nothing is drawn until Room is set.
            if (_room == null)
                return;

            this.AdjustCoordinate();

            var viewOption = DrawerManager.ViewOption;
            viewOption.DimensionVisible = true;
            DrawerManager.PushViewOption(viewOption);

            _room.Draw(canvas, Coordinate, Paint);

            // Only docked wall units that are doors are drawn, and they are drawn after the room.
            foreach (IWallUnit wallUnit in _room.DockWallUnits)
            {
                if (wallUnit is IDoor)
                    (wallUnit as IDoor).Draw(canvas, Coordinate);
            }

            DrawerManager.PopViewOption();
        }
    }
}
