/*
 * Makes a floating action button with a plus icon that the user can drag around inside its parent
 * view and still tap. The button registers itself as its own touch listener. Down records where
 * the finger landed. Move shifts the button by the finger's travel and keeps it clamped to the
 * parent. Up decides between a tap and a drag.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Google.Android.Material.FloatingActionButton;
using Java.Lang;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.Views
{
    public class AddActionButton : FloatingActionButton, View.IOnTouchListener
    {
        /// <summary>
        /// Gaps between the touch point and the button centre, taken on Down so the button keeps
        /// its grip point while moving.
        /// </summary>
        private int _offsetX, _offsetY;
        /// <summary>
        /// Raw screen position of the Down event, used on Up to measure how far the finger
        /// travelled.
        /// </summary>
        private int _downX, _downY;

		public AddActionButton(Context context) : base(context)
		{
            Init(context);
		}

		public AddActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(context);
		}

		public AddActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(context);
		}

        private void Init(Context context)
        {
            this.SetImageResource(Resource.Drawable.ic_add_white_24dp);

            this.SetOnTouchListener(this);
        }


		public bool OnTouch(View v, MotionEvent e)
		{
            var parent = this.Parent as View;

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    {
                        _downX = (int)e.RawX;
                        _downY = (int)e.RawY;
                        _offsetX = (int)GetX() + Width / 2 - _downX;
                        // parent.Top is added here and subtracted again on Move, so it cancels
                        // out. Example: Y=300, Height=56, parent.Top=80, RawY=500 gives offset
                        // -92; RawY 540 then gives moveY 340, which is 300 plus the 40 of travel.
                        _offsetY = (int)GetY() + Height / 2 + parent.Top - _downY;
                    }
                    break; 
                case MotionEventActions.Move:
                    {
                        var moveX = e.RawX - Width / 2 + _offsetX;
                        var moveY = e.RawY - Height / 2 - parent.Top + _offsetY;

                        var left = moveX;
                        var top = moveY;
                        var right = moveX + Width;
                        var bottom = moveY + Height + parent.Top;
                       
                        // The edges are clamped so the button is pinned at 0 on the left and top,
                        // and at parent.Right or the parent's height on the far side.
                        if (left <= 0)
                        {
                            moveX = 0;
                        }
                        else if(right >= parent.Right)
                        {
                            moveX = parent.Right - Width;
                        }

						if (top <= 0)
						{
							moveY = 0;
						}
						else if (bottom >= parent.Bottom)
						{
							moveY = parent.Bottom - parent.Top -Height;
						}

						this.SetX(moveX);
                        this.SetY(moveY);
                    }
                    break;
                case MotionEventActions.Up:
                    {
                        // This is straight-line travel in raw pixels. Example: dx=18, dy=24 gives
                        // 30, a drag; dx=6, dy=8 gives 10, a tap.
                        var distance = Java.Lang.Math.Sqrt(Java.Lang.Math.Pow((double)(e.RawX - _downX), 2) + Java.Lang.Math.Pow((double)(e.RawY - _downY), 2));
                        if (distance > 24)
                        {
                            // Returning true consumes Up, so the button's own touch handling never
                            // sees it and no click fires after a drag.
                            return true;
                        }
                    }
                    break;
            }

            return false;
        }
    }
}
