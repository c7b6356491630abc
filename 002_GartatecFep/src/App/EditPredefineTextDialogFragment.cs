/*
 * Provides a base dialog for editing one text, which can be picked from a list and optionally
 * saved into that list. SetData writes the title, text and save flag into Arguments before the
 * dialog is shown. OnCreate turns them into a fresh EditPredefineTextEntity and title, and
 * CreateEditLayout hands both to the nested layout. Subclasses decide where texts are saved and
 * how the list is opened. Done saves the text only when the switch is on.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Microsoft.AppCenter.Crashes;
using Gartatec.Fep.Core;
using Gartatec.Droid.DetailItems;
using Gartatec.ValvoLio.App;
using System;
using System.Collections.Generic;
using System.Text;

namespace Gartatec.Fep.App
{
	public abstract class EditPredefineTextDialogFragment : DetailItemsDialogFragment<EditPredefineTextEntity>
	{
		protected const string TITLE_KEY = "title_key";
		protected const string PRETEXT_KEY = "pretext_key";
		protected const string SAVE_KEY = "save_key";

		protected string EditTextTitle { get; set; }

		protected override DetailItemsLayout<EditPredefineTextEntity> CreateEditLayout(EditPredefineTextEntity dataContext)
		{
			return new EditPredefineTextLayout(Context)
			{
				DataContext = dataContext,
				SelectFromListAction = i => SelectFromList(i),
				EditTextTitle = this.EditTextTitle
			};
		}

		protected abstract void SavePredefineText(string text);

		protected abstract void SelectFromList(BaseDetailItem item);

		protected void SetData(string title, string predefineText, bool saveToList)
		{
			// Existing arguments are reused, so keys that are already present survive and only
			// these three are overwritten.
			if (Arguments == null)
			{
				Arguments = new Bundle();
			}
			Arguments.PutString(TITLE_KEY, title);
			Arguments.PutString(PRETEXT_KEY, predefineText);
			Arguments.PutBoolean(SAVE_KEY, saveToList);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var title = Arguments.GetString(TITLE_KEY);
			var predefineText = Arguments.GetString(PRETEXT_KEY);
			var saveToList = Arguments.GetBoolean(SAVE_KEY);
			// The entity is built only from Arguments; savedInstanceState is not read here.
			DataContext = new EditPredefineTextEntity
			{
				PredefineText = predefineText,
				SaveToList = saveToList
			};

			this.EditTextTitle = title;
		}


		protected override void DoneButtonClicked(object sender, EventArgs e)
		{
			// The base handler runs first, and the saved value is whatever DataContext holds
			// afterwards.
			base.DoneButtonClicked(sender, e);
			if (DataContext.SaveToList)
			{
				SavePredefineText(DataContext.PredefineText);
			}
		}

		class EditPredefineTextLayout : DetailItemsLayout<EditPredefineTextEntity>
		{
			public Action<BaseDetailItem> SelectFromListAction { get; set; }

			public string EditTextTitle { get; set; }

			public EditPredefineTextLayout(Context context) : base(context) { }

			protected override List<DetailSection> InitDetailSections()
			{
				var l = new List<DetailSection>();

				var section = new DetailSection(this);
				l.Add(section);

				// The text field reads and writes PredefineText directly on the shared entity.
				var item = new LongEditTextItem<EditPredefineTextEntity>(this)
				{
					Title = EditTextTitle,
					Getter = d => d.PredefineText,
					Setter = (d, v) => d.PredefineText = v
				};

				// Kept in a local so the result callback below can refresh this exact field after
				// it replaces the text.
				var longEditTextItem = item;

				var itemActions = new ActionItem<EditPredefineTextEntity, string>(this)
				{
					Title = GetString(Resource.String.predefine_text),
					Action = ai => SelectFromListAction?.Invoke(ai),
					OnActivityResultAction = (i, code, result, data) =>
					{
						// Only an Ok result replaces the text; a cancelled pick leaves the typed
						// text unchanged.
						if (result == (int)Android.App.Result.Ok)
						{
							DataContext.PredefineText = PredefineTextsActivity.GetPredefineText(data);
							longEditTextItem.RefreshItem();
						}
					}
				};

				// Order matters for display: the list-picker row comes above the text field, and
				// the switch is appended after both.
				section.AddItem(itemActions);
				section.AddItem(longEditTextItem);

				// section2 is the same object as section, so all three items end up in one
				// section.
				var section2 = section;

				var item2 = new SwitchItem<EditPredefineTextEntity>(this)
				{
					Title = GetString(Resource.String.save_to_list),
					Getter = d => d.SaveToList,
					Setter = (d, b) => d.SaveToList = b
				};

				section2.AddItem(item2);

				return l;
			}
		}
	}
}
