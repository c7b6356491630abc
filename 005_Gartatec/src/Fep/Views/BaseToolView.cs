/*
 * Routes touch input on this view to whichever tool the ToolManager currently holds. OnTouchEvent
 * forwards raw Down, Up and Cancel events straight to the tool. It then hands every event to a
 * GestureManager whose recognizers, registered in Initialize, call back Tap, DoubleTap, LongPress,
 * Pan, DoublePan and Pinch. Each of these forwarding methods first checks that ToolManager has
 * been assigned, so tool calls are skipped until it is set, while the gesture manager still sees
 * every event.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Tools;
using Gartatec.GeometryLib;
using Action = System.Action;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 工具视图
	/// </summary>
	public class BaseToolView : View
	{
		/// <summary>
		/// Created in Initialize, which every constructor calls, so OnTouchEvent can use it without
		/// a null check.
		/// </summary>
		private GestureManager _gestureManager;

		/// <summary>
		/// 获取或设置工具管理类
		/// </summary>
		public ToolManager ToolManager { get; set; }

		public BaseToolView(Context context) : base(context)
		{
			// Initialize is virtual, so a subclass override such as CutView's runs here, before
			// the subclass constructor body.
			Initialize(context);
		}

		public BaseToolView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public BaseToolView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Initialize(context);
		}

		public BaseToolView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Initialize(context);
		}

		/// <summary>
		/// 实例化
		/// </summary>
		protected virtual void Initialize(Context context)
		{
			_gestureManager = new GestureManager();
			TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer(Tap);
			_gestureManager.AddGestureRecognizer(tapGestureRecognizer);

			// Differs from the single-tap recognizer only by NumberOfTouches = 2, the same setting
			// that separates DoublePan from Pan below.
			TapGestureRecognizer doubleTapGestureRecognizer = new TapGestureRecognizer(DoubleTap) { NumberOfTouches = 2 };
			_gestureManager.AddGestureRecognizer(doubleTapGestureRecognizer);

			LongPressGestureRecognizer longpressGestureRecognizer = new LongPressGestureRecognizer(LongPress);
			_gestureManager.AddGestureRecognizer(longpressGestureRecognizer);

			PanGestureRecognizer panGestureRecognizer = new PanGestureRecognizer(Pan);
			_gestureManager.AddGestureRecognizer(panGestureRecognizer);

			PanGestureRecognizer doublePanGestureRecognizer = new PanGestureRecognizer(DoublePan) { NumberOfTouches = 2 };
			_gestureManager.AddGestureRecognizer(doublePanGestureRecognizer);

			PinchGestureRecognizer pinchGestureRecognizer = new PinchGestureRecognizer(Pinch);
			_gestureManager.AddGestureRecognizer(pinchGestureRecognizer);
		}

		/// <summary>
		/// 触摸按下
		/// </summary>
		private void TouchDown(MotionEvent e)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.TouchDown(e);
			}
		}

		/// <summary>
		/// 触摸抬起
		/// </summary>
		private void TouchUp(MotionEvent e)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.TouchUp(e);
			}
		}

		/// <summary>
		/// 触摸取消
		/// </summary>
		private void TouchCancel(MotionEvent e)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.TouchCancel(e);
			}
		}

		/// <summary>
		/// 单指滑动
		/// </summary>
		private void Pan(PanGestureRecognizer gestureRecognizer)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.Pan(gestureRecognizer);
			}
		}

		/// <summary>
		/// 双指滑动
		/// </summary>
		private void DoublePan(PanGestureRecognizer gestureRecognizer)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.DoublePan(gestureRecognizer);
			}
		}

		/// <summary>
		/// 捏合
		/// </summary>
		private void Pinch(PinchGestureRecognizer gestureRecognizer)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.Pinch(gestureRecognizer);
			}
		}

		/// <summary>
		/// 单击
		/// </summary>
		private void Tap(TapGestureRecognizer gestureRecognizer)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.Tap(gestureRecognizer);
			}
		}

		/// <summary>
		/// 双击
		/// </summary>
		private void DoubleTap(TapGestureRecognizer gestureRecognizer)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.DoubleTap(gestureRecognizer);
			}
		}

		/// <summary>
		/// 长按
		/// </summary>
		private void LongPress(LongPressGestureRecognizer gestureRecognizer)
		{
			if (CanPerformToolAction())
			{
				ToolManager.CurrentTool.LongPress(gestureRecognizer);
			}
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			// Only Down, Up and Cancel reach the tool directly; other actions such as Move reach
			// it only through gesture callbacks, if a recognizer produces one.
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down:
					TouchDown(e);
					break;

				case MotionEventActions.Up:
					TouchUp(e);
					break;

				case MotionEventActions.Cancel:
					TouchCancel(e);
					break;
			}
			// Every event, including those already forwarded above, goes to the gesture manager,
			// and its return value decides whether Android keeps delivering the rest of the
			// gesture to this view.
			return _gestureManager.OnTouchEvent(e);
		}

		private bool CanPerformToolAction()
		{
			// Shared guard for every forwarding method: tools receive input only once ToolManager
			// is assigned.
			return ToolManager != null;
		}
	}
}
