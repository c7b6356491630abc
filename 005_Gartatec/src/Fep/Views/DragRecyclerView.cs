/*
 * A RecyclerView that lets an item be dragged sideways out of the list onto another view
 * implementing IDragableView. Acting as its own item-touch listener, it records the pressed item
 * on Down. On Move it claims the gesture once a draggable item moves more than TOUCH_SLOP pixels,
 * and further horizontally than vertically; a mostly vertical move is marked Vertical and left to
 * normal scrolling. After claiming, each Move either finds the drop target under the finger and
 * starts the drag with the drag data and the saved Down event, or forwards the move to the target
 * already found. Up or Cancel ends the drag and resets state, and while dragging OnDraw paints the
 * caller-supplied shadow.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Math = Java.Lang.Math;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 支持拖放物体的RecyclerView
	/// </summary>
	public class DragRecyclerView : RecyclerView, RecyclerView.IOnItemTouchListener
	{
		private PointF _touchPoint = new PointF();
		/// <summary>
		/// -1 marks no pressed item; it is reset to -1 on Up or Cancel.
		/// </summary>
		private int _touchItemPosition = -1;
		/// <summary>
		/// Reused by every hit test to receive a view's screen x and y.
		/// </summary>
		private int[] _location = new int[2];
		/// <summary>
		/// Pixels, compared against the larger of the horizontal and vertical distance moved since
		/// Down.
		/// </summary>
		private const int TOUCH_SLOP = 20;
		/// <summary>
		/// A copy made with MotionEvent.Obtain, since the platform recycles the original event; it
		/// is the start event handed to StartDrag.
		/// </summary>
		private MotionEvent _touchDownEvent;
		private IDragableView _dropView;
		/// <summary>
		/// Set to None on each Down, Up and Cancel; Horizontal means this view has claimed the
		/// gesture for dragging.
		/// </summary>
		private TouchMode _touchMode;

		/// <summary>
		/// 获取拖动数据
		/// </summary>
		public Func<int, object> DragDataFunc { get; set; }

		/// <summary>
		/// 绘制拖动阴影
		/// </summary>
		public Action<Canvas, PointF, int> DrawDragShadowAction { get; set; }

		/// <summary>
		/// 获取或设置当前位置能否进行拖动
		/// </summary>
		public Func<int, bool> CanPerformDragFunc { get; set; } 

		public DragRecyclerView(Context context)
			: this(context, null)
		{
		}

		public DragRecyclerView(Context context, IAttributeSet attrs)
			: this(context, attrs, 0)
		{
		}

		public DragRecyclerView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize();
		}

		/// <summary>
		/// 初始化
		/// </summary>
		private void Initialize()
		{
			AddOnItemTouchListener(this);
		}

		protected override void OnDraw(Canvas c)
		{
			base.OnDraw(c);

			// The shadow appears only while a horizontal drag is under way and the finger is still
			// within this view's own bounds.
			if (_touchMode == TouchMode.Horizontal)
			{
				if (CanPerformDrag(_touchItemPosition) && IsInsideView(_touchPoint))
				{
					DrawDragShadowAction?.Invoke(c, _touchPoint, _touchItemPosition);
				}
			}
		}

		/// <summary>
		/// 处理拦截按下
		/// </summary>
		public bool OnInterceptTouchEvent(RecyclerView recyclerView, MotionEvent @event)
		{
			float touchX = @event.GetX();
			float touchY = @event.GetY();
			// Every intercepted event updates the shared touch point that OnDraw and OnTouchEvent
			// use.
			_touchPoint.Set(touchX, touchY);
			switch (@event.ActionMasked)
			{
				case MotionEventActions.Down:
					_touchMode = TouchMode.None;
					_touchItemPosition = GetItemPosition(recyclerView, touchX, touchY);
					_touchDownEvent = MotionEvent.Obtain(@event);
					break;

				case MotionEventActions.Move:
					if (TouchMode.None == _touchMode)
					{
						// Example: Down at (100, 50), Move at (125, 60) gives dx = 25 and dy = 10;
						// 25 > 10 and 25 > 20, so the mode becomes Horizontal, and returning true
						// sends the rest of the gesture to OnTouchEvent instead of scrolling.
						float dx = System.Math.Abs(touchX - _touchDownEvent.GetX());
						float dy = System.Math.Abs(touchY - _touchDownEvent.GetY());
						if (CanPerformDrag(_touchItemPosition))
						{
							if (dx > dy)
							{
								if (dx > TOUCH_SLOP)
								{
									_touchMode = TouchMode.Horizontal;
									return true;
								}
							}
							else
							{
								if (dy > TOUCH_SLOP)
								{
									// Vertical is recorded without intercepting, so the list
									// scrolls; because the mode is no longer None, later moves in
									// the same gesture are not examined again.
									_touchMode = TouchMode.Vertical;
								}
							}
						}
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// 禁止拦截按下
		/// </summary>
		public void OnRequestDisallowInterceptTouchEvent(bool disallow)
		{
		}

		/// <summary>
		///	处理按下后其它的
		/// </summary>
		public void OnTouchEvent(RecyclerView recyclerView, MotionEvent @event)
		{
			_touchPoint.Set(@event.GetX(), @event.GetY());
			switch (@event.ActionMasked)
			{
				case MotionEventActions.Move:
					// The drop target is searched for on each move until one is found under the
					// finger; moves before that only redraw the shadow.
					if (_dropView == null)
					{
						// The search starts at the root view and uses raw screen coordinates,
						// because the target can sit anywhere in the window.
						_dropView = HitDropView(this.RootView, @event.RawX, @event.RawY);
						if (_dropView != null)
						{
							var dragData = DragDataFunc?.Invoke(_touchItemPosition);
							_dropView?.StartDrag(dragData, _touchDownEvent);
						}
					}
					else
					{
						_dropView?.OnDrag(@event);
					}
					Invalidate();
					break;

				case MotionEventActions.Up:
				case MotionEventActions.Cancel:
					// Ends the drag on the target if one was found; otherwise only the state is
					// reset.
					_touchMode = TouchMode.None;
					_touchItemPosition = -1;
					_dropView?.EndDrag(@event);
					_dropView = null;
					Invalidate();
					break;
			}
		}

		/// <summary>
		/// 获取点是否在视图之内
		/// </summary>
		private bool IsInsideView(PointF point)
		{
			// Uses view-local coordinates from GetX and GetY, and points on the edges count as
			// outside.
			return point.X > 0 && point.X < Width && point.Y > 0 && point.Y < Height;
		}

		/// <summary>
		/// 获取点击的视图
		/// </summary>
		private IDragableView HitDropView(View view, float screenX, float screenY)
		{
			// Skipping this view keeps the search from descending into the list itself.
			if (view == this) return null;
			ViewGroup viewGoup = view as ViewGroup;
			if (viewGoup != null)
			{
				// Children are searched in index order and the first hit wins, so an earlier
				// sibling takes precedence over later ones that overlap it.
				for (int i = 0; i < viewGoup.ChildCount; i++)
				{
					View child = viewGoup.GetChildAt(i);
					var startDragHelper = HitDropView(child, screenX, screenY);
					if (startDragHelper != null)
						return startDragHelper;
				}
				// A ViewGroup is never returned as a target, even if it implements IDragableView;
				// only views without children can be.
				return null;
			}

			IDragableView startDragView = view as IDragableView;
			if (startDragView == null)
				return null;

			startDragView.GetLocationOnScreen(_location);
			int viewX = _location[0];
			int viewY = _location[1];
			int viewRight = viewX + view.Width;
			int viewBottom = viewY + view.Height;
			// Edges are exclusive: a point exactly on the view's left or top edge counts as a
			// miss.
			if (screenX > viewX && screenX < viewRight && screenY > viewY && screenY < viewBottom)
			{
				return startDragView;
			}
			return null;
		}

		/// <summary>
		/// 获取指定位置的项位置
		/// </summary>
		private int GetItemPosition(RecyclerView recyclerView, float x, float y)
		{
			View view = recyclerView.FindChildViewUnder(x, y);
			return recyclerView.GetChildAdapterPosition(view);
		}

		/// <summary>
		/// 获取指定位置能否进行拖动
		/// </summary>
		private bool CanPerformDrag(int position)
		{
			if (CanPerformDragFunc == null)
			{
				// With no caller rule, any real item position (0 or more) may be dragged, and -1
				// never can.
				return position >= 0;
			}
			return CanPerformDragFunc(position);
		}

		/// <summary>
		/// 触摸模式
		/// </summary>
		private enum TouchMode
		{
			/// <summary>
			/// 水平方向
			/// </summary>
			Horizontal,

			/// <summary>
			/// 垂直方向
			/// </summary>
			Vertical,

			None
		}
	}
}
