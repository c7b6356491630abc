using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Droid.Widget
{
    public class SpaceGridItemDecoration : RecyclerView.ItemDecoration
    {
        private int _space;

		public int ItemHeight { get; set; }

        public SpaceGridItemDecoration(int space, int itemHeight = LinearLayout.LayoutParams.WrapContent)
		{
			ItemHeight = itemHeight;
            _space = space;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
			// This forces each child's height so that the item plus its top and bottom gaps equals
			// ItemHeight. Example: 200 with space 8 gives a child 184 high. The default wraps the
			// content.
			view.LayoutParameters.Height = ItemHeight == LinearLayout.LayoutParams.WrapContent ? ItemHeight : ItemHeight - _space * 2;

            outRect.Set(_space, _space,
                _space,
                _space);
        }
    }

	public class SpaceListItemDecoration : RecyclerView.ItemDecoration
    {
		private int _spaceWidth;
		private int _spaceHeight;


        public SpaceListItemDecoration(int spaceWidth, int spaceHeight)
        {
			_spaceWidth = spaceWidth;
			_spaceHeight = spaceHeight;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
			base.GetItemOffsets(outRect, view, parent, state);

            outRect.Set(_spaceWidth, _spaceHeight, _spaceWidth, _spaceHeight);
        }
    }
}
