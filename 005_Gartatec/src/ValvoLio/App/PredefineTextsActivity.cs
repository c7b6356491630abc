/*
 * Base screen for picking, adding and deleting short predefined texts, stored in the general
 * settings under a key that each subclass supplies. When the screen is created, the list is loaded
 * into a single-choice adapter with the text passed in the intent preselected. Tapping an item
 * returns it as the activity result and closes the screen. Additions and deletions change only the
 * adapter, and the _isChange flag makes Finish write the whole list back to the settings and save
 * the profile.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.App;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using System;
using System.Collections.Generic;

namespace Gartatec.ValvoLio.App
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public abstract class PredefineTextsActivity: BaseActivity
    {
        protected const string DATA_KEY = "data";

        private TextRecyclerViewAdapter<string> _adapter;
        /// <summary>
        /// Set by any edit and by choosing an item; Finish saves only when it is true.
        /// </summary>
        private bool _isChange = false;

        protected abstract string PredefineTextKey { get; }

        /// <summary>
        /// Reads the chosen text from a result intent: a null intent gives an empty string, and an
        /// intent without the extra gives null.
        /// </summary>
        public static string GetPredefineText(Intent data)
        {
            if (data == null)
            {
                return string.Empty;
            }

            return data.GetStringExtra(DATA_KEY);
        }

        public static Intent CreateIntent(Context context, Type subClass, string text)
        {
            Intent intent = new Intent(context, subClass);
            intent.PutExtra(DATA_KEY, text);

            return intent;
        }

        /// <summary>
        /// Appends a text under the key without opening a screen. The stored list is read, with
        /// null becoming an empty list, and an equal existing text ends the call with nothing
        /// saved. Otherwise the list is merged back into one settings value and the profile is
        /// saved at once.
        /// </summary>
        protected static void AddPredefineText(string key, string data, bool singleLine = false)
        {
            var pp = FepShapeSettings.GeneralSetting;
            var texts = pp.GetPredefineTextList(key, singleLine) ?? new List<string>();

            if (texts.Contains(data))
            {
                return;
            }

            texts.Add(data);

            var val = pp.Merge(texts, singleLine);
            pp.SetPredefineTexts(key, val);
            M2CloudClient.M2Client.Instance.ProfileMgr.SaveSettings();
        }

        #region Life Cycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_comment_list);

            var recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            var addActionButton = FindViewById<AddActionButton>(Resource.Id.add_action_button);

            #region Initialize RecyclerView

            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
            _adapter = new TextRecyclerViewAdapter<string>()
            {
                MenuEnableFunc = p => true,
                Data = GetPredefineTexts() ?? (new List<string>()),
                CheckType = Droid.Utils.ItemCheckType.Single
            };

            // Preselects the text the caller passed, if it is not blank, so the current value
            // shows as checked.
            var data = GetPredefineText(Intent);
            if (!string.IsNullOrWhiteSpace(data))
            {
                _adapter.CheckItem(data);
            }

            _adapter.ItemClicked += (s, e) =>
            {
                OnDoneItemSelected();
            };
            _adapter.ItemMenuClicked += (s, e) =>
            {
                ShowPopMenu(s as View, e.Position);
            };

            recyclerView.SetAdapter(_adapter);

            #endregion

            #region Add Button

            // The method group resolves to the private one-argument AddPredefineText, so dialog
            // text goes only into the adapter and is saved on Finish.
            addActionButton.Click += (s, e) =>
            {
                NotificationHelper.ShowEditTextDialog(this,
                    GetString(Resource.String.add_comment),
                    AddPredefineText,
                    string.Empty);
            };

            addActionButton.Show();

            #endregion
        }

        protected List<string> GetPredefineTexts()
        {
            var data = FepShapeSettings.GeneralSetting.GetPredefineTextList(PredefineTextKey, false);

            return data;
        }

        protected void SaveSettingData(List<string> data)
        {
            var settings = FepShapeSettings.GeneralSetting;

            //保存备注信息到Profile
            var txt = settings.Merge(data, false);

            settings.SetPredefineTexts(PredefineTextKey, txt);
            M2CloudClient.M2Client.Instance.ProfileMgr.SaveSettings();
        }

        /// <summary>
        /// Saving comes after base.Finish and covers the whole adapter list, including every
        /// insertion and removal since the screen opened.
        /// </summary>
        public override void Finish()
        {
            base.Finish();

            if (_isChange)
            {
                SaveSettingData(_adapter.Data);
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Text already in the list is refused with a toast instead of being added twice.
        /// </summary>
        private void AddPredefineText(string text)
        {
            if (_adapter.ContainsItem(text))
            {
                NotificationHelper.ShowToast(Resource.String.this_comment_already_exists);
                return;
            }

            _adapter.InsertData(text);
            _isChange = true;
        }

        /// <summary>
        /// A result is set only when an item is checked; the flag is set in either case, so picking
        /// an item also writes the list back on Finish.
        /// </summary>
        private void OnDoneItemSelected()
        {
            if (_adapter.ItemCount > 0 && _adapter.CheckCount > 0)
            {
                var data = _adapter.CheckedItems[0];

                Intent intent = new Intent();
                intent.PutExtra(DATA_KEY, data);

                SetResult(Result.Ok, intent);
            }

            _isChange = true;
            Finish();
        }

        /// <summary>
        /// The position is captured when the menu opens, and Delete removes the item at that index.
        /// </summary>
        private void ShowPopMenu(View view, int position)
        {
            var popupMenu = new PopupMenu(this, view);
            popupMenu.Inflate(Resource.Menu.delete_menu);

            popupMenu.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.menu_delete)
                {
                    _adapter.RemoveDataAt(position);
                    _isChange = true;
                }
            };

            popupMenu.Show();
        }
        #endregion
    }
}
