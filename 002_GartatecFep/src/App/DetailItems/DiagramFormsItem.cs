/*
 * Lists the project's worksheets in reverse model order in a horizontal RecyclerView, with an add
 * button. The constructor resolves the model context from the project pool by DataContext id. It
 * also forwards adapter item clicks and delete taps to the public callbacks. CreateView attaches
 * the adapter, and RefreshItem reloads the worksheets and hides the list when there are none.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramFormsItem : DetailItem<Projects.ProjectInfo, Projects.ProjectInfo, Projects.ProjectInfo>
    {
        public System.Action<View> OnAddClicked;
        public System.Action<IFepWorkSheet, int> OnFormClicked;
        public System.Action<IFepWorkSheet> OnDeleteClicked;

        private readonly ModelContext _modelContext;
        private RecyclerView _recyclerView;
        private readonly DiagramFormAdapter _adapter;

        public DiagramFormsItem(IDetailItemHost<Projects.ProjectInfo> host) : base(host)
        {
            // DataContext must already be available from the host during construction, because the
            // pool lookup uses its Id.
            _modelContext = AppContext.Default.ProjectPool.Get(DataContext.Id);

            _adapter = new DiagramFormAdapter();
            _adapter.ItemClicked += (s, e) =>
            {
                // The position reported is in the reversed list, not in WorkSheets. With 3
                // worksheets, position 0 is the model's third worksheet.
                var worksheet = _adapter.GetItem(e.Position);
                OnFormClicked?.Invoke(worksheet, e.Position);
            };
            _adapter.OnDeleteClicked = (w) =>
            {
                OnDeleteClicked?.Invoke(w);
            };
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.diagram_forms_item);
            var addTextView = view.FindViewById<TextView>(Resource.Id.add_textview);
            addTextView.Click += (s, e) => OnAddClicked?.Invoke(addTextView);

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.forms_listview);
            _recyclerView.SetAdapter(_adapter);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));

            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();

            var data = GetData();
            _adapter.Data = data;
            _adapter.NotifyDataSetChanged();

            // With zero worksheets the list is Gone, leaving only the add button.
            _recyclerView.Visibility = data.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        private List<IFepWorkSheet> GetData()
        {
            // LINQ Reverse yields a reversed copy, so the model's last worksheet shows first and
            // the model list itself is untouched.
            return (_modelContext.Model as IFepModel).WorkSheets.Reverse().ToList();
        }
    }
}
