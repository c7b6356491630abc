/*
 * Draws a thumbnail preview of one layer, fitted to the view's width and height. Setting Layer to
 * a different instance redraws the view. With no layer, only a light grey fill is drawn.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Gartatec.Fep.Model;
using Gartatec.Fep.Drawing;
using View = Android.Views.View;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 表示一个图层缩略图预览视图
	/// </summary>
	public class LayerView : View
	{
		private ILayer _layer;

		/// <summary>
		/// 获取或设置图层
		/// </summary>
		public ILayer Layer
		{
			get { return _layer; }
			set
			{
				if (_layer != value)
				{
					_layer = value;
					Invalidate();
				}
			}
		}

		public LayerView(Context context) : base(context)
		{
			Initialize();
		}

		public LayerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		/// <summary>
		/// 实例化
		/// </summary>
		private void Initialize()
		{
			SetBackgroundColor(Android.Graphics.Color.Blue);
		}

		/// <summary>
		/// 绘图
		/// </summary>
		public override void Draw(Canvas canvas)
		{
			Android.Graphics.Color color = new Android.Graphics.Color(240, 240, 240, 255);
			canvas.DrawColor(color);
			if (_layer == null) return;
			DrawLayerThumbnail(canvas);
		}

		private void DrawLayerThumbnail(Canvas canvas)
		{
			// The thumbnail option is pushed for this draw only, and the pop below must stay
			// paired with it; it still runs when the coordinate is null and the layer is skipped.
			DrawerManager.PushViewOption(ViewOption.Thumbnail);
			Coordinate coordinate = LayerDrawer.GetCoordinate(_layer, Width, Height, 8, false);
			if (coordinate != null)
			{
				LayerDrawer.Draw(_layer, canvas, coordinate);
			}
			DrawerManager.PopViewOption();
		}
	}
}
