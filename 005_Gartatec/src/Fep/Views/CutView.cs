/*
 * Displays a roll layout result with the current tool's overlay on top, taking touch handling from
 * BaseToolView. A RollContext created in Initialize holds the result and is resized whenever
 * layout changes the view's bounds. Assigning RollResult moves the change subscription to the new
 * result, clears the context's arrange cache and redraws. The same clear-and-redraw happens
 * whenever the result raises EstimateResultChanged.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 排版显示视图
	/// </summary>
	public class CutView : BaseToolView
	{
		/// <summary>
		/// 获取或设置排版对象
		/// </summary>
		public RollContext CutContext { get; private set; }

		public CutView(Context context) : base(context)
		{
		}

		public CutView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public CutView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public CutView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		/// <summary>
		/// 实例化
		/// </summary>
		protected override void Initialize(Context context)
		{
			base.Initialize(context);

			SetBackgroundColor(Color.White);
			
			// Runs from the base constructor through the virtual Initialize, so CutContext exists
			// before any CutView constructor body runs.
			CutContext = new RollContext(Context);
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
			// Until a result is assigned nothing is drawn, not even the tool overlay.
			if (CutContext == null || CutContext.RollResult == null) return;

			RollDrawer.DrawRoll(canvas, CutContext);

			// Drawn after the roll so the tool's marks appear on top of it.
			ToolManager.CurrentTool.Draw(canvas);
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout(changed, left, top, right, bottom);

			if (changed && CutContext != null)
			{
				int viewWidth = right - left;
				int viewHeight = bottom - top;
				CutContext.Resize(new Size2d(viewWidth, viewHeight));
			}
		}

		/// <summary>
		/// 获取或设置排版结果
		/// </summary>
		public IRollEstimateResult RollResult
		{
			get { return CutContext?.RollResult; }
			set
			{
				// The getter reads the old result from CutContext, so unsubscribing has to happen
				// before CutContext.RollResult is replaced below.
				if (RollResult != null) RollResult.EstimateResultChanged -= EstimateChanged;
				if (value != null) value.EstimateResultChanged += EstimateChanged;
				
				CutContext.RollResult = value;
				CutContext.ClearArrangeCache();
				Invalidate();
			}
		}

		private void EstimateChanged(object sender, EventArgs e)
		{
			CutContext.ClearArrangeCache();
			Invalidate();
		}
	}
}
