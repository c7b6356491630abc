/*
 * Shows a bitmap fitted and centred in the view, lets the user rotate it and drag a translucent
 * crop rectangle, and produces a rotated and cropped result. Setting Bitmap refits the drawing
 * matrix through MatchScreen. That fit divides the view size captured in OnMeasure, so the view
 * must be measured before a bitmap is assigned, or the fit scale is zero. The first bitmap
 * assigned while Scale is 1 is kept as the base that Scale resamples from. RotateBitmap rebuilds
 * the matrix from the total angle, and GetUltimateBitmap maps the touch rectangle from view pixels
 * back to bitmap pixels using the same scale the display used.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Gartatec.GeometryLib;
using static Android.Views.View;

namespace Gartatec.Fep.Views
{
    public class PhotoView: Android.Views.View
    {
        Context _context;
        Bitmap _bitmap;
        /// <summary>
        /// Factor that fits the whole bitmap inside the view. It is shared by the display matrix,
        /// the 180-degree rotation case and the crop mapping.
        /// </summary>
        float _matchScreenScale;
        /// <summary>
        /// Set only by RotateBitmap when the total angle is not a multiple of 180.
        /// GetUltimateBitmap reads it for crops in that orientation.
        /// </summary>
        float _rotateScale;
        /// <summary>
        /// Running total of every RotateBitmap call, never normalised. Only its remainder modulo
        /// 180 decides which scale applies.
        /// </summary>
        float _rotateDegrees;
        bool _isCroppingPhoto = false;

        /// <summary>
        /// Resampling base for Scale, so repeated rescaling starts from the same pixels instead of
        /// a previously scaled bitmap.
        /// </summary>
        Bitmap _originBitmap;
        
        int _viewWidth;
        int _viewHeight;
        double _scale = 1;

        Matrix _matrix;
        Paint _bitmapPaint;
        Paint _cropRectPaint;
        /// <summary>
        /// Crop corners in view pixels: the start point from touch-down, the end point from the
        /// latest move. Equal X or Y values mean there is no selection.
        /// </summary>
        PointF _startPoint;
        PointF _endPoint;

        public Bitmap Bitmap
        {
            get
            {
                return _bitmap;
            }
            set
            {
                _bitmap = value;
                MatchScreen();

                // Only the first bitmap assigned at scale 1 becomes the base. Bitmaps assigned
                // later, including those produced by Scale, leave it unchanged.
                if (_scale == 1&&_originBitmap==null)
                {
                    _originBitmap = Bitmap.CreateBitmap(_bitmap);
                }
            }
        }

        public bool IsCroppingPhoto
        {
            get
            {
                return _isCroppingPhoto;
            }
            set
            {
                _isCroppingPhoto = value;
                // Zeroing both corners makes the selection empty, so a later GetUltimateBitmap
                // skips cropping and the old rectangle cannot come back.
                if(value == false)
                {
                    _startPoint.X = _startPoint.Y = _endPoint.X = _endPoint.Y = 0;
                }
            }
        }

        public double Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                // Resamples _originBitmap, which must already be set. For example, 0.5 on an
                // 800x600 base gives 400x300. The Bitmap setter then refits it to the view, so the
                // on-screen size stays the same and only the resolution changes.
                Bitmap = Bitmap.CreateScaledBitmap(_originBitmap, (int)(_scale * _originBitmap.Width), (int)(_scale * _originBitmap.Height), true);
            }
        }

        public PhotoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this._context = context;
            Initialize();
        }

        public PhotoView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this._context = context;
            Initialize();
        }

        /// <summary>
        /// Takes the smaller of the width and height ratios so that the whole bitmap fits, then
        /// centres it. For example, with a 1080x1920 view and a 2000x1000 bitmap the ratios are
        /// 0.54 and 1.92, so the scale is 0.54, the drawn size is 1080x540 and the offset is (0,
        /// 690). PreScale applies before the translate, so the offset is in view pixels.
        /// </summary>
        void MatchScreen()
        {
            int bitmapWidth = this._bitmap.Width;
            int bitmapHeight = this._bitmap.Height;
            this._matchScreenScale = Java.Lang.Math.Min((float)_viewWidth / bitmapWidth, (float)_viewHeight / bitmapHeight);
            this._matrix.SetTranslate((int)((this._viewWidth - bitmapWidth * _matchScreenScale) / 2f), (int)((this._viewHeight - bitmapHeight * _matchScreenScale) / 2f));
            this._matrix.PreScale(_matchScreenScale, _matchScreenScale);
            this.Invalidate();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Records the sizes from the measure specs, not the measured dimensions. The fit,
            // rotation and crop arithmetic all use these values.
            this._viewWidth = MeasureSpec.GetSize(widthMeasureSpec);
            this._viewHeight = MeasureSpec.GetSize(heightMeasureSpec);
        }

        void Initialize()
        {
            this._matrix = new Matrix();
            this._bitmapPaint = new Paint();
            this._cropRectPaint = new Paint
            {
                Color = Color.Blue,
                Alpha = 0x66
            };
            this._startPoint = new PointF();
            this._endPoint = new PointF();
        }

        public void RotateBitmap(float degrees)
        {
            int bitmapWidth = this._bitmap.Width;
            int bitmapHeight = this._bitmap.Height;
            this._rotateDegrees += degrees;
            // Extra shrink for a quarter turn. For a portrait bitmap it is the view width over the
            // view height, for example 1080/1920 = 0.5625; for a landscape bitmap it is the
            // inverse.
            float ratio = bitmapWidth <= bitmapHeight ? (float)_viewWidth / _viewHeight : (float)_viewHeight / _viewWidth;
            // SetRotate discards the previous matrix and rotates about the bitmap centre. The
            // post-scale and post-translate that follow then work in view space.
            this._matrix.SetRotate(_rotateDegrees, this._bitmap.Width / 2, this._bitmap.Height / 2);
            if (_rotateDegrees % 180 == 0)
            {
                this._matrix.PostScale(_matchScreenScale, _matchScreenScale);
                // Because the rotation is about the centre, this offset puts the scaled bitmap's
                // centre at the view centre.
                this._matrix.PostTranslate((int)((this._viewWidth - bitmapWidth * _matchScreenScale) / 2f), (int)((this._viewHeight - bitmapHeight * _matchScreenScale) / 2f));
            }
            else
            {
                _rotateScale = _matchScreenScale * ratio;
                this._matrix.PostScale(_rotateScale, _rotateScale);
                // The same centring as above, done with the reduced quarter-turn scale.
                this._matrix.PostTranslate((int)((this._viewWidth - bitmapWidth * _matchScreenScale * ratio) / 2f), (int)((this._viewHeight - bitmapHeight * _matchScreenScale * ratio) / 2f));
            }
            this.Invalidate();
        }

        public Bitmap GetUltimateBitmap()
        {
            if (this._bitmap == null || this._bitmap.IsRecycled)
                return null;
            Matrix rotateMatrix = new Matrix();
            rotateMatrix.SetRotate(_rotateDegrees);
            // Bakes the total rotation into the pixels and replaces _bitmap, so the result matches
            // what is on screen.
            this._bitmap = Bitmap.CreateBitmap(_bitmap, 0, 0, _bitmap.Width, _bitmap.Height, rotateMatrix, true);

            if (_isCroppingPhoto && _startPoint.X != _endPoint.X && _startPoint.Y != _endPoint.Y)
            {

                // Uses the same scale the display used for the current orientation, so that view
                // distances convert to bitmap pixels.
                float scale = _rotateDegrees % 180 == 0 ? _matchScreenScale : _rotateScale;
                float minX = Java.Lang.Math.Min(_startPoint.X, _endPoint.X);
                float minY = Java.Lang.Math.Min(_startPoint.Y, _endPoint.Y);
                float maxX = Java.Lang.Math.Max(_startPoint.X, _endPoint.X);
                float maxY = Java.Lang.Math.Max(_startPoint.Y, _endPoint.Y);
                // A view x maps to bitmap column width/2 + (x - viewWidth/2)/scale, measured from
                // the shared centre. An edge beyond the bitmap clamps to 0. For example, with a
                // 1080 view, a 2000-wide bitmap, scale 0.54 and minX 270, the test gives -270, so
                // left = 1000 - 270/0.54 = 500. The halvings use integer division.
                int left = _viewWidth / 2 - minX - _bitmap.Width / 2 * scale >= 0 ? 0 :
                    (int)((_bitmap.Width / 2 - (_viewWidth / 2 - minX) / scale));
                int top = _viewHeight / 2 - minY - _bitmap.Height / 2 * scale >= 0 ? 0 :
                    (int)(_bitmap.Height / 2 - (_viewHeight / 2 - minY) / scale);
                // Mirror of the left-edge mapping, clamped to the bitmap width (and to the height
                // for the bottom edge).
                int right = maxX - _viewWidth / 2 - _bitmap.Width / 2 * scale >= 0 ? _bitmap.Width :
                    (int)(_bitmap.Width / 2 + (maxX - _viewWidth / 2) / scale);
                int bottom = maxY - _viewHeight / 2 - _bitmap.Height / 2 * scale >= 0 ? _bitmap.Height :
                    (int)(_bitmap.Height / 2 + (maxY - _viewHeight / 2) / scale);
                this._bitmap = Bitmap.CreateBitmap(_bitmap, left, top, right - left, bottom - top, null, true);
            }
            return this._bitmap;
        }

        public void RecyclerBitmap()
        {
            // Frees both pixel buffers. Afterwards GetUltimateBitmap returns null because _bitmap
            // reports IsRecycled.
            _bitmap?.Recycle();
            _originBitmap?.Recycle();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            if (this._bitmap != null)
            {
                // The bitmap is drawn through the fit or rotation matrix. The crop rectangle is
                // drawn afterwards, unmapped, in view pixels, so it sits on top.
                canvas.DrawBitmap(this._bitmap, this._matrix, this._bitmapPaint);
            }
            if (_isCroppingPhoto)
            {
                float left = Java.Lang.Math.Min(_startPoint.X, _endPoint.X);
                float right = Java.Lang.Math.Max(_startPoint.X, _endPoint.X);
                float top = Java.Lang.Math.Min(_startPoint.Y, _endPoint.Y);
                float bottom = Java.Lang.Math.Max(_startPoint.Y, _endPoint.Y);
                canvas.DrawRect(left, top, right, bottom, _cropRectPaint);
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only Down and Move are handled. Lifting the finger keeps the last rectangle. The
            // method returns true even when not cropping, so the view keeps receiving the gesture.
            if (_isCroppingPhoto)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        _startPoint.X = e.GetX();
                        _startPoint.Y = e.GetY();
                        break;
                    case MotionEventActions.Move:
                        _endPoint.X = e.GetX();
                        _endPoint.Y = e.GetY();
                        // Redraws while dragging so the rectangle follows the finger.
                        Invalidate();
                        break;
                }
            }
            return true;
        }
    }
}
