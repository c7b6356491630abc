/*
 * Paints the selected layer of its ModelContext as an image after the standard view drawing.
 * Setting ModelContext to a different instance triggers a redraw, and a null context leaves only
 * the base view drawing.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.ViewModels;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 绘图视图
	/// </summary>
	public class DrawingView : View
	{
		private ModelContext _modelContext;

		/// <summary>
		/// 获取或设置模型上下文对象
		/// </summary>
		public ModelContext ModelContext
		{
			get { return _modelContext; }
			set
			{
				// This is a reference comparison, so changes made inside the same context do not
				// cause a redraw here.
				if (value != _modelContext)
				{
					_modelContext = value;
					Invalidate();
				}
			}
		}

		public DrawingView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public DrawingView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		/// <summary>
		/// 绘制操作
		/// </summary>
		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);
			if (ModelContext != null)
			{
				LayerDrawer.DrawImage(ModelContext.SelectedLayer, canvas);
			}
		}
	}
}
