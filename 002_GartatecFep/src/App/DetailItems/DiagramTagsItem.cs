/*
 * Renders the project's selected tags as a row of styled text views and opens a tag editor through
 * the injected launcher. RefreshItem clears the container and rebuilds one view per tag fetched
 * from M2Client by project id. When the launcher's callback fires, the host's ValueChanged is
 * raised with the current DataContext and the row is rebuilt.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramTagsItem : DetailItem<Projects.ProjectInfo, Projects.ProjectInfo, Projects.ProjectInfo>
    {
        private readonly DetailItemLauncher<object> _launcher;
        private LinearLayout _tagsContainer;

        public DiagramTagsItem(IDetailItemHost<Projects.ProjectInfo> host, DetailItemLauncher<object> launcher) : base(host)
        {
            _launcher = launcher;
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.diagram_tags_item);
            _tagsContainer = view.FindViewById<LinearLayout>(Resource.Id.tags_container);
            var editTextView = view.FindViewById(Resource.Id.edit_textview);
            editTextView.Click += (s, e) => EditTags();

            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();

            // Clearing first keeps repeated refreshes from duplicating tag views.
            _tagsContainer.RemoveAllViews();
            var tags = M2CloudClient.M2Client.Instance.GetSelectedTags(DataContext.Id);            
            foreach (string tag in tags)
            {
                View view = CreateTagView(tag);
                _tagsContainer.AddView(view);
            }
        }

        private View CreateTagView(string tag)
        {
            // Each tag gets a 5dp margin on each side, 10dp inner horizontal padding and a fixed
            // 25dp height.
            int leftRightPadding = DeviceUtil.Dip2Px(Context, 5);
            int threePadding = DeviceUtil.Dip2Px(Context, 10);
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                DeviceUtil.Dip2Px(Context, 25));
            layoutParams.SetMargins(leftRightPadding, 0, leftRightPadding, 0);

            // A null tag is shown as empty text rather than failing.
            var textView = new TextView(Context)
            { Text = tag ?? "", Gravity = GravityFlags.Center, LayoutParameters = layoutParams };
            textView.SetTextColor(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.red)));
            textView.SetBackgroundResource(Resource.Drawable.bg_diagram_tag);
            textView.SetPadding(threePadding, 0, threePadding, 0);
            return textView;
        }

        void EditTags()
        {
            // Logs the click event before launching the editor.
            ItemHost.LifecycleOwner.LogClickEvent("tags_button");
            _launcher.Launch(DataContext.Id, (action) =>
            {
                (ItemHost as IDetailItemHost<Projects.ProjectInfo>).ValueChanged?.Invoke(DataContext);
                RefreshItem();
            });
        }
    }
}
