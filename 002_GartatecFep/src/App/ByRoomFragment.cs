/*
 * Lists assigned products grouped by room. It reuses the by-product layout but decorates the list
 * with LabelDecoration instead of dividers, and refreshes each time it becomes visible.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.App.Phone.Assignment;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App
{
    public class ByRoomFragment : BaseByRoomFragment
    {
        public override bool UserVisibleHint
        {
            get { return base.UserVisibleHint; }
            set
            {
                base.UserVisibleHint = value;
                if (value)
                {
                    RefreshData();
                }
            }
        }

        public static ByRoomFragment NewInstance(string projectId)
        {
            return new ByRoomFragment
            {
                Arguments = CreateArguments(projectId)
            };
        }

        protected override int GetLayoutId()
        {
            return Resource.Layout.fragment_by_product;
        }

        protected override void InitRecyclerView(View view)
        {
            var rv = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            rv.SetLayoutManager(new LinearLayoutManager(this.Activity));
            // The decoration is given this fragment as well as the activity, so it is tied to this
            // fragment instance.
            var decor = new Gartatec.Droid.Widget.LabelDecoration(this.Activity,  this);
            rv.AddItemDecoration(decor);

            rv.SetAdapter(_adapter);
        }
    }

}
