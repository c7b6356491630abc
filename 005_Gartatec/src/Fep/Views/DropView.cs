/*
 * A plain view with overridable hooks for a drag session, all of which do nothing here. StartDrag
 * receives the drag data and the starting event, OnDrag receives a later move event, and EndDrag
 * receives the final event. Subclasses supply the behaviour. EnableDrag starts out true.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace Gartatec.Fep.Views
{
	/// <summary>
	/// 表示视图上的拖动组件
	/// </summary>
	public class DropView : View
	{
		public bool EnableDrag = true;

		public DropView(Context context) : base(context)
		{
		}

		public DropView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public DropView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public DropView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

        /// <summary>
        /// 开始拖动
        /// </summary>
        public virtual void StartDrag(object data, MotionEvent e)
        {
        }

        /// <summary>
        /// 拖动
        /// </summary>
        public virtual void OnDrag(MotionEvent e)
        {
        }

        /// <summary>
        /// 结束拖动
        /// </summary>
        public virtual void EndDrag(MotionEvent e)
        {
        }
    }
}
