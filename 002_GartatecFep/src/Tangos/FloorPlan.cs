/*
 * Holds the rooms of a floor plan and pushes plan-wide settings into each TangoRoom. Setting
 * RangeToAlign or AdjustRightAngle copies the value to every room present at that moment, while
 * rooms added afterwards keep their own values. DrawOnCanvas computes one bound enclosing all
 * rooms and has each room draw against it.
 */
using Android.Content;
using Android.Graphics;
using System.Collections.Generic;

namespace Gartatec.Fep.Tangos
{
    public class FloorPlan
    {
        private const float RENDER_PADDING_SCALE_FACTOR = 0.8f;
        public List<TangoRoom> RoomList { get; private set; } = new List<TangoRoom>();
        private float _rangeToAlign = 2;
        public float RangeToAlign
        {
            get { return _rangeToAlign; }
            set
            {
                _rangeToAlign = value;
                foreach (TangoRoom room in RoomList)
                {
                    room.RangeToAlign = _rangeToAlign;
                }
            }
        }

        private bool _adjustRightAngle = false;
        public bool AdjustRightAngle
        {
            get { return _adjustRightAngle; }
            set
            {
                // An unchanged value skips the loop, whereas RangeToAlign is pushed to every room
                // on each set.
                if (value == _adjustRightAngle) return;

                _adjustRightAngle = value;
                foreach (TangoRoom room in RoomList)
                {
                    room.AdjustRightAngle = value;
                }
            }
        }

        /// <summary>
        /// Starts from an empty RectF and unions in each room's bound, giving the smallest
        /// rectangle that encloses every room, or an empty one when there are none.
        /// </summary>
        private RectF GetPlanBound()
        {
            RectF rectF = new RectF();

            foreach (TangoRoom room in RoomList)
            {
                RectF r = room.GetBound();
                rectF.Union(r);
            }

            return rectF;
        }

        public void DrawOnCanvas(Context context, Canvas canvas)
        {
            // Rotation is enabled only when the plan has exactly one room.
            bool rotateRoom = RoomList.Count == 1;

            foreach (TangoRoom room in RoomList)
                room.RotateRoom = rotateRoom;

            RectF bound = GetPlanBound();

            // All rooms receive the same shared bound, so their placement stays consistent with
            // each other.
            foreach (TangoRoom room in RoomList)
            {
                room.DrawOnCanvas(context, canvas, bound);
            }
        }

    }
}
