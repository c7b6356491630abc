/*
 * Lists assigned products by product in a vertical recycler view with row dividers. The layout id
 * and the adapter come from the base class's flow, and the list refreshes every time the fragment
 * becomes visible.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.App.Phone.Assignment;

namespace Gartatec.Fep.App
{
    public class ByProductFragment : BaseByProductFragment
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

        public static ByProductFragment NewInstance(string projectId, Fep.Tools.ToolManager toolManager)
        {
            // Only the project id goes into the Arguments bundle; the tool manager is a plain
            // field set here.
            return new ByProductFragment
            {
                _toolManager = toolManager,
                Arguments = CreateArguments(projectId)
            };
        }

        protected override int GetLayoutId()
        {
            return Resource.Layout.fragment_by_product;
        }

        protected override void InitRecyclerView(View view)
        {
            // Expects the layout to contain recycler_view; the adapter is the base class's
            // _adapter.
            var rv = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            rv.SetLayoutManager(new LinearLayoutManager(this.Activity));
            var div = new DividerItemDecoration(this.Activity, DividerItemDecoration.Vertical);
            rv.AddItemDecoration(div);

            rv.SetAdapter(_adapter);
        }

    }

}
