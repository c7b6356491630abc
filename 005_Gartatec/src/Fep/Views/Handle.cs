/*
 * Abstract base for a handle drawn on a canvas and attached to a shape. Subclasses supply its
 * type, its hit test and its drawing, each working through a Coordinate that maps logical
 * positions to device pixels. Every instance carries its shape, an index within that shape, a
 * frame polygon and its own Paint.
 */
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 操作柄
	/// </summary>
	public abstract class Handle
	{
		/// <summary>
		/// 获取类型
		/// </summary>
		public abstract HandleType Type { get; }

		/// <summary>
		/// 几何命中测试
		/// </summary>
		public abstract bool Hittest(PointF point, Coordinate coordinate);

		/// <summary>
		/// 绘制
		/// </summary>
		public abstract void Draw(Canvas canvas, Coordinate coordinate);

		public virtual RectF VertexRect
		{
			get
			{
				// Top 43 and bottom 0 make Width() return 43 but Height() return -43, so code that
				// uses the height has to allow for the sign.
				return new RectF(0, 43, 43, 0);
			}
		}

		protected Paint Paint { get; private set; }

		/// <summary>
		/// 所在的模型
		/// </summary>
		public IShape Shape { get; set; }

		/// <summary>
		/// 在对象中的位置
		/// </summary>
		public int Index { get; set; }

		public Polygon2dObj FramePolygon { get; set; }

		protected Handle(IShape shape, int index, Polygon2dObj framePolygon)
		{
			Shape = shape;
			Index = index;
			FramePolygon = framePolygon;
			Paint = new Paint();
		}

		protected Handle()
		{
			Paint = new Paint();
		}
	}
}
