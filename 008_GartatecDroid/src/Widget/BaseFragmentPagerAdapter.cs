/*
 * Serves a fixed array of fragments to a ViewPager, one page per element, each with its own title.
 */
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;

namespace Gartatec.Droid.Widget
{
	public class BaseFragmentPagerAdapter : FragmentPagerAdapter
    {
        private Fragment[] _fragments;
        private String[] _pageTitles;

		public BaseFragmentPagerAdapter(FragmentManager fragmentManager, Fragment[] fragments, string[] titles) : base(fragmentManager)
        {
            _fragments = fragments;

            // Titles are wrapped in Java.Lang.String once here, because GetPageTitleFormatted must
            // return an ICharSequence.
            _pageTitles = new String[titles.Length];
            for (var i = 0; i < titles.Length; i++)
            {
                _pageTitles[i] = new String(titles[i]);
            }
        }

        /// <summary>
        /// Count comes only from the fragments, so titles needs at least as many entries as there
        /// are fragments.
        /// </summary>
        public override int Count => _fragments.Length;

		public override Fragment GetItem(int position)
		{
			return _fragments[position];
		}

		public override ICharSequence GetPageTitleFormatted(int position)
		{
            return _pageTitles[position];
		}
	}
}
