/*
 * Contract for a view that handles a drag from start to end and reports its screen position.
 */
using Android.Views;

namespace Gartatec.Fep.Views
{
    public interface IDragableView
    {
        void StartDrag(object data, MotionEvent e);

        void OnDrag(MotionEvent e);

        void EndDrag(MotionEvent e);

		void GetLocationOnScreen(int[] position);

	}
}
