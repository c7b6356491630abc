/*
 * Configures ItemTouchHelper drag and swipe from the RecyclerView's layout manager. It passes the
 * resulting moves and swipes to optional actions that must update the data themselves.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Droid.Widget
{
    public class DefaultItemTouchHelpCallback : ItemTouchHelper.Callback
	{
        /// <summary>
        /// These public fields are read through IsLongPressDragEnabled and IsItemViewSwipeEnabled,
        /// so they can be switched at runtime.
        /// </summary>
        public bool EnableMove;
        public bool EnableSwipe;

        public Action<int, int> OnMoveAction { get; set; }
        public Action<int> OnSwipedAction { get; set; }

		public override bool IsLongPressDragEnabled => EnableMove;
		public override bool IsItemViewSwipeEnabled => EnableSwipe;

		public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var layoutManager = recyclerView.GetLayoutManager();
            // GridLayoutManager is a subclass of LinearLayoutManager, so this check has to come
            // first. A grid allows drag in all four directions and no swipe.
            if (layoutManager is GridLayoutManager)
            {
                const int dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down | ItemTouchHelper.Left | ItemTouchHelper.Right;
                const int swipeFlags = 0;
                return MakeMovementFlags(dragFlags, swipeFlags);
            }

            if (layoutManager is LinearLayoutManager linearLayoutManager)
            {
                var orientation = linearLayoutManager.Orientation;

                int dragFlags = 0;
                int swipeFlags = 0;

                // Horizontal lists drag sideways and swipe vertically; vertical lists do the
                // opposite. Any other layout manager returns 0, which disables both.
                if (orientation == LinearLayoutManager.Horizontal)
                {
                    swipeFlags = ItemTouchHelper.Up | ItemTouchHelper.Down;
                    dragFlags = ItemTouchHelper.Left | ItemTouchHelper.Right;
                }
                else if (orientation == LinearLayoutManager.Vertical)
                {
                    dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down;
                    swipeFlags = ItemTouchHelper.Left | ItemTouchHelper.Right;
                }

                return MakeMovementFlags(dragFlags, swipeFlags);
            }

            return 0;            
		}

		public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
		{
            // Only the from and to positions are reported, so the action has to move the data and
            // notify the adapter. The return value tells ItemTouchHelper whether the move
            // happened.
            OnMoveAction?.Invoke(viewHolder.AdapterPosition, target.AdapterPosition);
            return IsLongPressDragEnabled;
		}

		public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
		{
            // The swiped position is reported, and removing the item is left to the action.
            OnSwipedAction?.Invoke(viewHolder.AdapterPosition);
		}
	}
}
