/*
 * Gives the user a white signature pad on which each finger gesture becomes one stroke Path in a
 * list. An optional bitmap loaded from a file is drawn stretched under those strokes. The view
 * sizes itself from the screen and from the writing aspect ratio. Undo, Reset and
 * CreateHandWriting work on the same stroke list and bitmap that OnDraw paints. DrawHandWriting is
 * shared by screen drawing and export, so the exported image matches what is on screen.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.Views
{
	public class HandWritingView : View
	{
		/// <summary>
		/// Loads the file with BitmapHelper; DrawHandWriting later stretches it to fill the whole
		/// canvas.
		/// </summary>
		public string HandWritingPath { set => _handWritingBitmap = BitmapHelper.FromFile(value); }

		/// <summary>
		/// Setting the size re-runs InitViewSize, so the view's height follows the new aspect
		/// ratio.
		/// </summary>
		public Size WritingSize
		{
			set
			{
				_writingSize = value;
				InitViewSize();
			}
			get => _writingSize;
		}

		private const float STROKE_WIDTH_IN_DP    = 2.0f;
        private const int DEFAULT_WIDTH           = 400;
		private const int DEFAULT_HEIGHT          = 150;
		private const int VIEW_WIDTH_IN_DP        = 300;

		private Path _currentPath;
		private float _currentX;
		private float _currentY;
		private Paint _paint;
		private Bitmap _handWritingBitmap;

		public bool CanUndo
		{
			get
			{
				return _paths.Count > 0;
			}
		}

		public HandWritingView(Context context) : this(context, null)
		{
		}

		public HandWritingView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		/// <summary>
		/// Field initializers run before the constructor body, so _paths and _writingSize already
		/// exist when Init calls InitViewSize.
		/// </summary>
		private List<Path> _paths = new List<Path>();
		private Size _writingSize = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);
		public HandWritingView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init();
		}

		private void Init()
		{
			_paint = new Paint();
            _paint.AntiAlias = true;
            // The stroke width is converted from 2 dp to pixels, so lines look equally thick at
            // any screen density.
            _paint.StrokeWidth = (float)DeviceUtil.Dip2Px(Context, STROKE_WIDTH_IN_DP);
            _paint.SetStyle(Paint.Style.Stroke);
			_paint.Color = Color.Black;

			_paint.AntiAlias = true;

			SetBackgroundColor(Color.White);
			InitViewSize();
        }

        /// <summary>
        /// Width is the shorter screen side and height keeps the writing ratio. Example: screen
        /// 1080x1920 with the default 400x150 gives 1080 by 405, using integer division.
        /// </summary>
        public void InitViewSize()
        {
			var recoginzeWidth = _writingSize.Width;
            var recoginzeHeight = _writingSize.Height; 

            var screenWidth = DeviceUtil.GetScreenWidth(Context);
            var screenHeight = DeviceUtil.GetScreenHeight(Context);
            var viewWidth = screenWidth > screenHeight ? screenHeight : screenWidth; 
            var viewHeight = viewWidth * recoginzeHeight / recoginzeWidth;
            if (LayoutParameters == null)
            {
                LayoutParameters = new ViewGroup.LayoutParams(viewWidth, viewHeight);
            }
            else
            {
                LayoutParameters.Width = viewWidth;
                LayoutParameters.Height = viewHeight;
            }
        }

		public void Reset()
		{
			// This clears both the strokes and any loaded bitmap.
			_paths.Clear();
			_handWritingBitmap = null;
			Invalidate();
		}

		public void Undo()
		{
			if(!CanUndo)
			{
				return;
			}

            // Only the newest stroke is removed; a loaded bitmap stays.
            _paths.RemoveAt(_paths.Count - 1);
			Invalidate();
		}

		public Bitmap CreateHandWriting()
		{
            // Null is returned only when there is neither a bitmap nor any stroke; otherwise the
            // view is rendered at its current Width and Height.
            if (_handWritingBitmap == null)
            {
                if (_paths == null || _paths.Count == 0)
                {
                    return null;
                }
            }

            var bitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb4444);
            var canvas = new Canvas(bitmap);
            DrawHandWriting(canvas);

            return bitmap;
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			var x = e.GetX();
			var y = e.GetY();

			switch(e.Action)
			{
				case MotionEventActions.Down:
                    {
                        _currentX = x;
                        _currentY = y;

                        // Each Down starts a new Path and adds it at once, so even a bare tap
                        // counts toward CanUndo.
                        _currentPath = new Path();
                        _currentPath.MoveTo(_currentX, _currentY);

                        _paths.Add(_currentPath);
                    }
                    break;
				case MotionEventActions.Move:
                    {
                        // The previous point is the control point and the new point is the end,
                        // which joins the samples into a smooth curve.
                        _currentPath.QuadTo(_currentX, _currentY, x, y);
                        _currentX = x;
                        _currentY = y;
                        Invalidate();
                    }
                    break;
				case MotionEventActions.Up:
                    {
						_currentPath.QuadTo(_currentX, _currentY, x, y);
						Invalidate();
                    }
                    break;
			}

			// Returning true for every action keeps the Move and Up events of the gesture coming
			// to this view.
			return true;
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

            DrawHandWriting(canvas);
		}

        private void DrawHandWriting(Canvas canvas)
        {
			if (_handWritingBitmap != null)
			{
                var src = new Rect(0, 0, canvas.Width, canvas.Height);
                // A null source rect takes the whole bitmap, which is scaled into the full canvas,
                // and the strokes are then drawn over it in order.
                canvas.DrawBitmap(_handWritingBitmap, null, src, _paint);
			}

			foreach (var path in _paths)
			{
				canvas.DrawPath(path, _paint);
			}
        }
	}
}
