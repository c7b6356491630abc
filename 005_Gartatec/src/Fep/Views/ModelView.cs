/*
 * Draws the selected layer of a ModelContext, over a grid when the grid setting is on. The grid is
 * built from the layer's Coordinate: one cell is GRID_SIZE logical units converted to device
 * pixels. Every fifth line is black and the others light grey, and line positions shift with the
 * coordinate's offset.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.ViewModels;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 表示模型视图
	/// </summary>
	public class ModelView : View
	{
		private ModelContext _modelContext;

		/// <summary>
		/// 网格尺寸
		/// </summary>
		private const double GRID_SIZE = 2000;

		/// <summary>
		/// 获取或设置模型上下文对象
		/// </summary>
		public ModelContext ModelContext
		{
			get { return _modelContext; }
			set
			{
				if (value != _modelContext)
				{
					_modelContext = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// 绘制网格的绘制对象
		/// </summary>
		private Paint _gridPaint;

		public ModelView(Context context) : base(context)
		{
			Initialize();
		}

		public ModelView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public ModelView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Initialize();
		}

		public ModelView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Initialize();
		}

		/// <summary>
		/// JNI constructor used when the runtime wraps an existing Java object; it also creates the
		/// paint, so Draw can rely on it.
		/// </summary>
		protected ModelView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Initialize();
		}

		private void Initialize()
		{
			_gridPaint = new Paint()
			{
				AntiAlias = true
			};
		}

		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);
			// The grid is painted before the layer, so the layer appears on top of it.
			if (Setting.IsShowGrid && ModelContext != null)
			{
				DrawGrid(canvas, GRID_SIZE);
			}
			if (ModelContext != null)
			{
				LayerDrawer.Draw(ModelContext.SelectedLayer, canvas);
			}
		}

		private void DrawGrid(Canvas canvas, double size)
		{
			// Requires SelectedLayer to be non-null; only ModelContext is checked before this
			// call.
			var coordinate = ModelContext.SelectedLayer.Coordinate;
			//一格的尺寸
			var length = (int)coordinate.LogicalToDevice(size);
			// A cell that rounds to 0 pixels would stop the loops below from advancing, so no grid
			// is drawn in that case.
			if (length <= 0) return;
			//5格的尺寸
			var everyLength = length * 5;

			// Offsets are reduced modulo the cell size so the first line falls in [0, length).
			// Example: length 40 and Offset.X -130 give offsetX -10, shifted to 30; everyLength
			// 200 gives everyOffsetX -130, shifted to 70. Lines then fall at 30, 70, 110 and so
			// on, with 70 drawn black and the next black line at 270.
			var offsetX = (int)(coordinate.Offset.X % length);
			var offsetY = (int)(coordinate.Offset.Y % length);

			var everyOffsetX = (int)coordinate.Offset.X % everyLength;
			var everyOffsetY = (int)coordinate.Offset.Y % everyLength;
			if (offsetX < 0) offsetX += length;
			if (offsetY < 0) offsetY += length;
			if (everyOffsetX < 0) everyOffsetX += everyLength;
			if (everyOffsetY < 0) everyOffsetY += everyLength;

			canvas.Save();
			for (int i = offsetX; i < Width; i += length)
			{
				// A major line is drawn when the minor position meets the next major position; the
				// major position then advances by five cells. Negative remainders are shifted
				// into the view first.
				if (i == everyOffsetX)
				{
					_gridPaint.Color = Android.Graphics.Color.Black;
					canvas.DrawLine(everyOffsetX, 0, everyOffsetX, Height, _gridPaint);
					everyOffsetX += everyLength;
				}
				else
				{
					_gridPaint.Color = Android.Graphics.Color.LightGray;
					canvas.DrawLine(i, 0, i, Height, _gridPaint);
				}
			}

			// Horizontal lines follow the same scheme using the Y offset.
			for (int j = offsetY; j < Height; j += length)
			{
				if (j == everyOffsetY)
				{
					_gridPaint.Color = Android.Graphics.Color.Black;
					canvas.DrawLine(0, j, Width, j, _gridPaint);
					everyOffsetY += everyLength;
				}
				else
				{
					_gridPaint.Color = Android.Graphics.Color.LightGray;
					canvas.DrawLine(0, j, Width, j, _gridPaint);
				}
			}
			canvas.Restore();
		}
	}
}
