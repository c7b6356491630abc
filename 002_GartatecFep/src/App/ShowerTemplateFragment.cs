/*
 * Lists shower templates using a ShowerTemplateAdapter in place of the base adapter, grouping them
 * by each entry's Title. Rows come from LoadShowerShapes over the shower manager and are reloaded
 * after OnCreate and after each rename. On phones, a row tap reports the entry's shape, or its
 * curb side when it has no shape. The row menu offers remove, which asks for confirmation first,
 * and rename, which edits the label.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Text;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Templates;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
	public class ShowerTemplateFragment : TemplateFragment, LabelDecoration.IDecorationCallback
	{
		/// <summary>
		/// Typed view of the base adapter field, which GetAdapter sets during the base OnCreate.
		/// </summary>
		private ShowerTemplateAdapter Adapter => _adapter as ShowerTemplateAdapter;

		public static ShowerTemplateFragment NewInstance()
		{
			return new ShowerTemplateFragment();
		}
		public string GetGroupLabel(int position)
		{
			if (this._adapter is ShowerTemplateAdapter adapter)
			{
				var info = adapter.GetItem(position);
				return info == null ? string.Empty : info.Title;
			}
			return string.Empty;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.Activity.SetTitle(Resource.String.label_top_shower);

			// This GetAdapter never sets Data, so the list stays empty until it is filled here.
			this.RefreshData();
		}

		protected override TemplateManager GetTemplateManager()
		{
			// Loaded here, as the other template managers' callers do, because the base watches
			// the manager's shapes before this adapter reads them.
			TemplateManagers.Shower.ForceLoad();
			return TemplateManagers.Shower;
		}

		protected override RecyclerView.Adapter GetAdapter()
		{
			var adapter = new ShowerTemplateAdapter()
			{
				IsPad = Setting.IsPad(),
				ShapeViewHeight = DeviceUtil.Dip2Px(Activity, 50),
				ShapeViewWidth = DeviceUtil.Dip2Px(Activity, 50)
			};

			adapter.ItemMenuClicked += (s, e) =>
			{
				var popup = new PopupMenu(Activity, s as View);
				popup.Inflate(Resource.Menu.menu_edit_template);
				popup.MenuItemClick += (a, ea) =>
				{
					switch (ea.Item.ItemId)
					{
						case Resource.Id.remove:
							this.ConfirmToDeleteShape(e.Position);
							break;
						case Resource.Id.rename:
							this.RenameShape(e.Position);
							break;
						default:
							break;
					}
				};
				popup.Show();
			};

			// On tablets no tap handler is attached, so tapping a row does nothing here.
			if (!Setting.IsPad())
			{
				adapter.ItemClicked += (s, e) =>
				{
					var info = adapter.GetItem(e.Position);
					if (info.Shape != null)
						this.TemplateClickedAction?.Invoke(info.Shape);
					else
						this.CurbClickedAction?.Invoke(info.CurbSide);
				};
			}

			return adapter;
		}

		private void RefreshData()
		{
			Adapter.Data = Adapter.LoadShowerShapes(this._templatManager);
			Adapter.NotifyDataSetChanged();
		}

		private void RenameShape(int position)
		{
			// Curb entries have no shape, so the type check below fails and renaming them does
			// nothing.
			var s = (_adapter as ShowerTemplateAdapter).GetItem(position).Shape;
			if (s is ILabelShape ls)
			{
				var callback = new System.Action<string>(val =>
				{
					// An unchanged name leaves the shape and the list untouched.
					if (ls.Label.Equals(val))
						return;

					if (ls.Model != null)
					{
						// A shape that belongs to a model is renamed inside a command-manager
						// transaction; a shape without one is saved through the template manager
						// instead.
						using (ls.Model.CommandMgr.Start("", false))
						{
							ls.Label = val;
							ls.Model.CommandMgr.Commit(false);
						}
					}
					else
					{
						ls.Label = val;
						_templatManager.Save();
					}
					this.RefreshData();
				});
				NotificationHelper.ShowEditTextDialog(this.Context, GetString(Resource.String.label_name),
					callback, ls.Label, null, false, string.Empty, InputTypes.ClassText);
			}
		}

		private void ConfirmToDeleteShape(int position)
		{
			var dlg = MessageDialogFragment.Create(this, this.GetString(Resource.String.string_confirm_delete_product), this.GetString(Resource.String.confirm_deletion_will_remove),
				(d) =>
				{
					d.Dismiss();

					if (_adapter is ShowerTemplateAdapter adapter)
					{
						var info = adapter.GetItem(position);
						// The row leaves the adapter first; removing the shape from the manager
						// then raises CollectionChanged, and the base saves on that event.
						adapter.RemoveDataAt(position);
						_templatManager.Shapes.Remove(info.Shape);
					}
				});
			dlg.Show(this.ChildFragmentManager, string.Empty);
		}

		protected override void SetRecyclerViewDecoration()
		{
			this._recyclerView.AddItemDecoration(new LabelDecoration(Activity, this));
		}
	}
}
