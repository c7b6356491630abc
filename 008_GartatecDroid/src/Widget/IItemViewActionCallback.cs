/*
 * Receives click, long-click and menu-click events for a list item, with its holder, view and
 * position.
 */
using Android.Views;

namespace Gartatec.Droid.Widget
{
	public interface IItemViewActionCallback
	{
		void OnItemClick(BaseViewHolder viewHolder, View view, int position);
		void OnItemLongClick(BaseViewHolder viewHolder, View view, int position);
		void OnMenuClick(BaseViewHolder viewHolder, View view, int position);
	}
}
