/*
 * Shows one bitmap that can be panned and pinch-zoomed. Touches go to a GestureManager whose
 * recognizers call Pan and Pinch; these change _matrix, which maps the bitmap into the view, and
 * then SetBound recomputes _bound, the bitmap's on-screen rectangle. OnLayout sets the fit scale
 * _scale and centers the image. While the image can move, the parent may not intercept touches; at
 * an edge it is released so a scrolling parent can take over.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Gestures;

namespace Gartatec.Droid.Views
{
    public class ScaleView : View, View.IOnTouchListener
    {
        private Matrix _matrix;
        private Bitmap _bitmap;
        private Paint _paint;
        private GestureManager _gestureManager;
        /// <summary>
        /// Scale that fits the bitmap in the view; also the lower limit for zooming out.
        /// </summary>
        private float _scale;
        private RectF _bound = new RectF();
        private float _focusX, _focusY;
        /// <summary>
        /// Recognizer scale seen at the previous pinch callback; 1 between pinches.
        /// </summary>
        private float _preScale = 1.0f;
        private float _preDistanceX, _preDistanceY;
        private float[] _values = new float[9];

        public Bitmap Bitmap
        {
            set
            {
                // RequestLayout makes OnLayout recompute the fit scale and recenter for the new
                // bitmap.
                _bitmap = value;
                RequestLayout();
                Invalidate();
            }
        }

        public ScaleView(Context context) : base(context)
        {
            Initialize(null);
        }

        public ScaleView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public ScaleView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(attrs);
        }

        public ScaleView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(attrs);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            if (_bitmap != null)
            {
                // A view at least as wide as tall fits the bitmap's height, otherwise its width; a
                // 1080 px wide portrait view and a 2000 px wide bitmap give 0.54.
                _scale = Width >= Height ? (float)Height / _bitmap.Height : (float)Width / _bitmap.Width;
                ResetMatrix();

                _matrix.GetValues(_values);
                SetBound();
            }
        }

        private void ResetMatrix()
        {
            _matrix.SetScale(_scale, _scale);
            // Centers the scaled bitmap; in a 1920 px tall view, a 1000 px tall bitmap at 0.54 is
            // 540 px tall and moves down 690 px.
            _matrix.PostTranslate((Width - _bitmap.Width * _scale) / 2, (Height - _bitmap.Height * _scale) / 2);
        }

        private void Initialize(IAttributeSet attrs)
        {
            _paint = new Paint();
            _matrix = new Matrix();
            _gestureManager = new GestureManager();
            var panGesture = new PanGestureRecognizer(Pan);
            _gestureManager.AddGestureRecognizer(panGesture);
            var pinchGesture = new PinchGestureRecognizer(Pinch);
            _gestureManager.AddGestureRecognizer(pinchGesture);
            SetOnTouchListener(this);
        }

        /// <summary>
        /// The recognizer reports the total drag since the gesture began, so the difference from
        /// the stored previous value is this step; at Began it is zero.
        /// </summary>
        private void Pan(PanGestureRecognizer gestureRecognizer)
        {
            if (gestureRecognizer.State == GestureRecognizerState.Began)
            {
                _preDistanceX = gestureRecognizer.DeltaX;
                _preDistanceY = gestureRecognizer.DeltaY;
            }
            var distanceX = gestureRecognizer.DeltaX - _preDistanceX;
            var distanceY = gestureRecognizer.DeltaY - _preDistanceY;

            Tranlate(distanceX, distanceY);

            _preDistanceX = gestureRecognizer.DeltaX;
            _preDistanceY = gestureRecognizer.DeltaY;

            // When the drag ends, an image larger than the view on an axis is shifted back so no
            // blank margin remains on that axis.
            if (gestureRecognizer.State == GestureRecognizerState.Ended)
            {
                //横向是否还有留白
                if (_bound.Width() > Width)
                {
                    if (_bound.Left > 0)
                    {
                        _matrix.PostTranslate(-_bound.Left, 0);
                    }
                    else if (_bound.Right < Width)
                    {
                        _matrix.PostTranslate(Width - _bound.Right, 0);
                    }
                }
                //纵向是否还有留白
                if (_bound.Height() > Height)
                {
                    if (_bound.Top > 0)
                    {
                        _matrix.PostTranslate(0, -_bound.Top);
                    }
                    else if (_bound.Bottom < Height)
                    {
                        _matrix.PostTranslate(0, Height - _bound.Bottom);
                    }
                }
                Invalidate();
                SetBound();
            }
        }


        private void Pinch(PinchGestureRecognizer gestureRecognizer)
        {
            if (gestureRecognizer.State == GestureRecognizerState.Began)
            {
                // The focus is taken once, from the pointers at the start, and every step of this
                // pinch zooms around it.
                gestureRecognizer.MotionEvent.GetFocus(out _focusX, out _focusY);
            }
            // The recognizer's scale is cumulative, so dividing by the previous value gives this
            // step; 1.2 then 1.5 gives a step of 1.25.
            Scale(gestureRecognizer.Scale / _preScale);
            _preScale = gestureRecognizer.Scale;
            if (gestureRecognizer.State == GestureRecognizerState.Ended)
            {
                _preScale = 1.0f;
                //竖向时矫正坐标
                if (Height >= Width)
                {
                    if (_bound.Height() <= Height)
                    {
                        _matrix.PostTranslate(0, -(_bound.CenterY() - Height / 2));
                    }
                }
                //横向时矫正X坐标
                else if (Width > Height)
                {
                    if (_bound.Width() <= Width)
                    {
                        _matrix.PostTranslate(-(_bound.CenterX() - Width / 2), 0);
                    }
                }

                SetBound();
            }
        }

        /// <summary>
        /// Maps the bitmap's own rectangle through _matrix to get its on-screen bounds.
        /// </summary>
        private void SetBound()
        {
            if (_bitmap == null)
                return;
            _bound.Left = 0;
            _bound.Top = 0;
            _bound.Right = _bitmap.Width;
            _bound.Bottom = _bitmap.Height;
            _matrix.MapRect(_bound);
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Blocks parent interception at the start of every event; Tranlate and Scale may
            // release it later in the same gesture.
            Parent.RequestDisallowInterceptTouchEvent(true);
            return base.DispatchTouchEvent(e);
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_bitmap == null)
                return;
            canvas.Save();
            canvas.DrawBitmap(_bitmap, _matrix, _paint);
            canvas.Restore();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return _gestureManager.OnTouchEvent(e);
        }

        private void Tranlate(float x, float y)
        {
            // Returns the drag to the parent without moving when pushing right with the left edge
            // at 0, pushing left with the right edge at the view's edge, or when the image doesn't
            // overflow the view on its fitted axis.
            if ((int)_bound.Left == 0 && x > 0
                || ((int)_bound.Right) == Width && x < 0
                || (Width > Height && _bound.Height() <= Height)
                || (Width <= Height && _bound.Width() <= Width))
            {
                Parent.RequestDisallowInterceptTouchEvent(false);
                return;
            }


            // An axis that fits in the view gets no movement; past an edge a third of the drag is
            // applied, so 30 px moves 10 px.
            if (_bound.Width() <= Width)
            {
                x = 0;
            }
            else if (_bound.Left > 0 || _bound.Right < Width)
            {
                x = x / 3;//阻尼效果
            }

            if (_bound.Height() <= Height)
            {
                y = 0f;
            }
            else if (_bound.Bottom < Height || _bound.Top > 0f)
            {
                if (_bound.Height() >= Height)
                {
                    y = y / 3;
                }
            }
            _matrix.PostTranslate(x, y);
            SetBound();
            Invalidate();
        }

        private void Scale(double scale)
        {
            _matrix.GetValues(_values);
            // Zooming out is ignored once the current scale is at or below the fit scale.
            if (scale < 1 && _values[Matrix.MscaleX] <= _scale)
                return;
            _matrix.PostScale((float)scale, (float)scale, _focusX, _focusY);
            _matrix.GetValues(_values);

            // Overshooting below the fit scale snaps back to the centered fit and releases the
            // parent.
            if (_values[Matrix.MscaleX] < _scale)
            {
                ResetMatrix();
                Parent.RequestDisallowInterceptTouchEvent(false);
                return;
            }
            else
            {
                SetBound();
                // At or above the fit scale the image fills the fitted axis, so a gap there is
                // closed by shifting: sideways in a portrait view, vertically in a landscape one.
                if (Height >= Width)
                {
                    //横向是否还有留白
                    if (_bound.Left > 0)
                    {
                        _matrix.PostTranslate(-_bound.Left, 0);
                    }
                    else if (_bound.Right < Width)
                    {
                        _matrix.PostTranslate(Width - _bound.Right, 0);
                    }
                }
                else
                {
                    //纵向是否还有留白
                    if (_bound.Top > 0)
                    {
                        _matrix.PostTranslate(0, -_bound.Top);
                    }
                    else if (_bound.Bottom < Height)
                    {
                        _matrix.PostTranslate(0, Height - _bound.Bottom);
                    }
                }

            }
            SetBound();
            Invalidate();
        }
    }
}
