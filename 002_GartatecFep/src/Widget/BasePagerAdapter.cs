/*
 * Serves as a base for pager adapters over a list of items, with the page count taken from Data.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace Gartatec.Fep.Widget
{
    public abstract class BasePagerAdapter<T> : PagerAdapter
    {
        public List<T> Data { get; }
        protected Context Context { get; }

        public override int Count => Data.Count;

        public BasePagerAdapter(Context context)
        {
            Context = context;
        }

        public BasePagerAdapter(Context context, List<T> data)
        {
            Context = context;
            Data = data;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object obj)
        {
            // Matches by identity, so subclasses have to return the page view itself from
            // InstantiateItem.
            return view == obj;
        }
    }
}
