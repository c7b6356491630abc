/*
 * Shows every known tag in sorted order and lets the user add, rename and delete tags. When the
 * screen is opened with a project id, it also lets the user tick which tags belong to that
 * project. The result contract starts the screen and parses no result. The activity seeds a
 * recycler adapter with all tags and with the project's selected tags. The adapter edits that
 * shared SelectedTags list in place, and the activity then writes the whole list back through the
 * tag manager and sets an OK result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Droid.App;
using Gartatec.Droid.Widget;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
	public class TagsContract : AndroidX.Activity.Result.Contract.ActivityResultContract
	{
		public override Intent CreateIntent(Context context, Java.Lang.Object input)
		{
			// The input object becomes the project id through ToString. A null input gives a null
			// id, which CreateIntent leaves out of the extras, so the screen opens without a
			// project.
			var projectId = input?.ToString();
			return TagsActivity.CreateIntent(context, projectId);
		}

		/// <summary>
		/// This always returns null, so a caller learns only the result code.
		/// </summary>
		public override Java.Lang.Object ParseResult(int resultCode, Intent data) { 
			return null; 
		}
	}
	
	[Activity(Label = "@string/tags", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class TagsActivity : BaseActivity
	{
		private TagManager TagManager => AppContext.Default.TagManager;
		private const string PROJECT_ID_KEY = "project_id";
		ProjectInfo _projectInfo;
		RecyclerView _recyclerView;
		TagRecyclerViewAdapter _adapter;
		public static Intent CreateIntent(Context context, string projectId = null)
		{
			var intent = new Intent(context, typeof(TagsActivity));
			// Only a non-empty id is stored. Without this extra the screen can manage tags but
			// cannot select them.
			if (!string.IsNullOrEmpty(projectId))
			{
				intent.PutExtra(PROJECT_ID_KEY, projectId);
			}

			return intent;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_tags);
			InitViews();
		}

		protected override void InitParameters()
		{
			base.InitParameters();

			// _projectInfo stays null when the extra is missing or empty, and CreateAdapter reads
			// it, so this must run before InitViews.
			var projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
			if (!string.IsNullOrEmpty(projectId))
			{
				_projectInfo = AppContext.Default.ProjectManager.LoadProjectInfo(projectId);
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.tags, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.actionbar_add:
					ShowAddTagDialog();
					break;
			}
			return base.OnOptionsItemSelected(item);
		}

		void InitViews()
		{
			_recyclerView = FindViewById<RecyclerView>(Resource.Id.list_view);
			_adapter = CreateAdapter();
			_recyclerView.SetAdapter(_adapter);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(this));
			_recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
		}

		TagRecyclerViewAdapter CreateAdapter()
		{
			// Without a project there is nothing to assign. An empty list is used and CanSelect is
			// false, which hides check marks and ignores taps on rows.
			var selectedTags = _projectInfo == null ? new List<string>() : M2Client.Instance.GetSelectedTags(_projectInfo.Id);

			var adapter = new TagRecyclerViewAdapter()
			{
				Data = GetAllTags(),
				SelectedTags = selectedTags,
				CanSelect = _projectInfo != null
			};
			// The adapter has already flipped the row's selection when this fires, so ToggleTags
			// saves the updated list.
			adapter.ItemClicked += (s, e) =>
			{
				ToggleTags();
			};
			adapter.ItemMenuClicked += (s, e) =>
			{
				ShowItemMenu(s as View, e.Position);
			};
			return adapter;
		}

		List<string> GetAllTags()
		{
			// ToList makes a copy, so sorting does not reorder TagManager.Tags itself.
			var list = TagManager.Tags.ToList();
			list.Sort();
			return list;
		}

		void ShowAddTagDialog()
		{
			NotificationHelper.ShowEditTextDialog(this, GetString(Resource.String.add_tag), s =>
			{
				if (string.IsNullOrEmpty(s))
				{
					return;
				}

				// If NewTag returns false, the list is left untouched. Otherwise the tag is shown
				// and ToggleTags saves the current selection.
				if (TagManager.NewTag(s))
				{
					_adapter.InsertData(s);
					ToggleTags();
				}
			});
		}

		void ShowRenameDialog(string tag)
		{
			NotificationHelper.ShowEditTextDialog(this, GetString(Resource.String.add_tag), s =>
			{
				if (string.IsNullOrEmpty(s))
				{
					return;
				}

				if (TagManager.RenameTag(tag, s))
				{
					// SelectedTags holds names, so the old name is replaced in place to keep the
					// renamed tag checked.
					var index = _adapter.SelectedTags.IndexOf(tag);
					if (index >= 0)
					{
						_adapter.SelectedTags[index] = s;
					}

					_adapter.ChangeData(tag, s);
					SetResult(Result.Ok);
				}
			}, tag);
		}

		void ShowItemMenu(View view, int position)
		{
			var popupMenu = new PopupMenu(this, view);
			popupMenu.Inflate(Resource.Menu.tags_item);
			popupMenu.MenuItemClick += (s, e) =>
			{
				// position was captured when the menu was opened. Delete removes the tag from the
				// manager and then from the adapter, and the adapter's override also drops it from
				// SelectedTags.
				var item = _adapter.GetItem(position);
				switch (e.Item.ItemId)
				{
					case Resource.Id.menu_delete:
						TagManager.DeleteTag(item);
						_adapter.RemoveDataAt(position);
						SetResult(Result.Ok);
						break;
					case Resource.Id.menu_rename:
						ShowRenameDialog(item);
						break;
				}
			};
			popupMenu.Show();
		}

		void ToggleTags()
		{
			// The OK result is set even when there is no project, so the caller refreshes after
			// any add or tap.
			SetResult(Result.Ok);

			if (_projectInfo == null)
			{
				return;
			}

			// A non-empty selection is assigned as a whole array. An empty one unassigns all tags
			// from the project.
			if (_adapter.SelectedTags.Any())
			{
				TagManager.AssignTags(_projectInfo.Id, _adapter.SelectedTags.ToArray(), true);
			}
			else
			{
				TagManager.UnAssignTags(_projectInfo.Id);
			}
		}

		class TagRecyclerViewAdapter : RecyclerViewAdapter<string>
		{
			/// <summary>
			/// This is the same list object the activity saves in ToggleTags, so edits here are
			/// what gets persisted.
			/// </summary>
			public List<string> SelectedTags { get; set; }

			public bool CanSelect { get; set; }

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
			{
				var viewHolder = holder as TagViewHolder;
				var name = GetItem(position);
				viewHolder.NameTextView.Text = name;
				// When CanSelect is false, every row shows a blank check, whatever SelectedTags
				// holds.
				viewHolder.CheckTextView.Text = CanSelect && SelectedTags.Contains(name) ? holder.ItemView.Context.GetString(Resource.String.fa_check) : string.Empty;
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				return new TagViewHolder(parent, this);
			}

			public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
			{
				if (!CanSelect)
				{
					return;
				}

				var item = this.GetItem(position);
				if (SelectedTags.Contains(item))
				{
					SelectedTags.Remove(item);
				}
				else
				{
					SelectedTags.Add(item);
				}

				// The row is redrawn and the base call runs after the selection changes, so
				// anything the base call triggers sees the new state.
				NotifyItemChanged(position);
				base.OnItemClick(viewHolder, view, position);
			}

			public override void InsertData(int position, string item)
			{
				base.InsertData(position, item);
				SelectedTags.Add(item);
			}

			public override void RemoveDataAt(int position)
			{
				// The item is read before the base removal, because afterwards this position
				// refers to a different item.
				var item = GetItem(position);
				SelectedTags.Remove(item);
				base.RemoveDataAt(position);
			}
		}

		class TagViewHolder : BaseViewHolder
		{
			public TextView NameTextView { get; private set; }

			public TextView CheckTextView { get; private set; }

			public ImageButton MoreImageButton { get; private set; }

			static View CreateView(ViewGroup parent)
			{
				return BaseViewHolder.CreateView(parent, Resource.Layout.item_tag);
			}

			public TagViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
			{
				NameTextView = ItemView.FindViewById<TextView>(Resource.Id.name_text_view);
				CheckTextView = ItemView.FindViewById<TextView>(Resource.Id.check_text_view);
				MoreImageButton = ItemView.FindViewById<ImageButton>(Resource.Id.item_menu_image_button);
				// AdapterPosition is read at click time, so it follows rows that have moved since
				// binding.
				MoreImageButton.Click += (s, e) => { callback?.OnMenuClick(this, MoreImageButton, AdapterPosition); };
			}
		}
	}
}
