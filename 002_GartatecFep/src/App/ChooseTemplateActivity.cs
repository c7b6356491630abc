/*
 * Shows the print templates from the profile manager as a single-choice list and saves the picked
 * template's Id in Setting.PrintTemplateID. OnCreate loads the templates, checks the entry whose
 * Id matches the saved one and routes item clicks to ChooseTemplateName, which saves the Id,
 * returns Result.Ok and closes. Opening the screen can itself change the setting when the saved Id
 * matches no template.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.RecyclerView.Widget;

using Gartatec.Droid.App;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/choose_template", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ChooseTemplateActivity : BaseActivity
    {
        public const string TEMPLATE_ID = "template_id";

        private RecyclerView _recyclerView;
        private TextRecyclerViewAdapter<ICloudSyncMetas> _adapter;
        private List<ICloudSyncMetas> _templateList;

        public static Intent CreateIntent(Context context)
        {
            var intent = new Intent(context, typeof(ChooseTemplateActivity));
            return intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_picker_list);
            
            _templateList = LoadTemplateNames();
            // With no templates only the layout is shown: no adapter is built and the recycler
            // view is never set up, so nothing can be clicked.
            if(_templateList.Count == 0)
            {
                return;
            }

            _adapter = new TextRecyclerViewAdapter<ICloudSyncMetas>
            {
                Data = _templateList,
                TitleFunc = o => o.CloudSyncMeta.Name,
                CheckType = ItemCheckType.Single,
                MenuEnableFunc = s => false,
            };
            // IndexOfSelectedTemplate may rewrite Setting.PrintTemplateID before the item is
            // checked.
            _adapter.CheckItemAt(
                IndexOfSelectedTemplate(_templateList, Setting.PrintTemplateID), 
                false);
            _adapter.ItemClicked += ChooseTemplateName;
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _recyclerView.AddItemDecoration(new DividerItemDecoration(this, (int)Android.Widget.Orientation.Vertical));
            _recyclerView.SetAdapter(_adapter);
        }

        private List<ICloudSyncMetas> LoadTemplateNames()
        {
            return M2Client.Instance.ProfileMgr.PrintTemplates.ToList();
        }

        private void ChooseTemplateName(object sender, ItemClickEventArgs e)
        {
            var template = _adapter.GetItem(e.Position);
            if(template == null)
            {
                return;
            }

            Setting.PrintTemplateID = template.CloudSyncMeta.Id;
            // Ok tells the caller a template was chosen; leaving by back press finishes without
            // this result.
            SetResult(Result.Ok);
            Finish();
        }

        private int IndexOfSelectedTemplate(IList<ICloudSyncMetas> templates, string id)
        {
            // Returns -1 for an empty list, though OnCreate returns before calling this when the
            // list is empty.
            if(templates == null || templates.Count() == 0)
            {
                return -1;
            }
            for(int i = 0; i < templates.Count; i++)
            {
                if(templates[i].CloudSyncMeta.Id == id)
                {
                    return i;
                }
            }

            // No template matches, so the first one becomes the saved choice: Ids [A, B] with a
            // saved C set the setting to A and return 0.
            Setting.PrintTemplateID = templates[0].CloudSyncMeta.Id;
            return 0; 
        }
    }
}
