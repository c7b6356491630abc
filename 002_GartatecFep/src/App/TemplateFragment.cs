/*
 * Base class for template list screens. OnCreate first asks the subclass for its TemplateManager,
 * because GetAdapter and LoadTemplates read it. It then builds the adapter and wraps it in a
 * full-size white RecyclerView decorated by SetRecyclerViewDecoration. While the fragment lives,
 * it saves the manager on every change to its Shapes collection, so a delete only has to remove
 * the shape. On phones, row taps pass the shape to TemplateClickedAction. The row menu's remove
 * item asks for confirmation before deleting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Templates;
using Gartatec.Fep.Widget;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
	public abstract class TemplateFragment : StackFragment
	{
		protected RecyclerView _recyclerView;
		protected RecyclerView.Adapter _adapter;
		protected TemplateManager _templatManager;

		protected abstract TemplateManager GetTemplateManager();

		public Action<IShape> TemplateClickedAction { get; set; }
		/// <summary>
		/// Raised for entries that carry a curb side instead of a shape, as the shower list does.
		/// </summary>
		public Action<ushort> CurbClickedAction { get; set; }

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this._templatManager = this.GetTemplateManager();
			_adapter = this.GetAdapter();
			_recyclerView = new RecyclerView(Activity) { LayoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) };
			_recyclerView.SetBackgroundResource(Resource.Color.white);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			_recyclerView.SetAdapter(_adapter);

			this.SetRecyclerViewDecoration();

			_templatManager.Shapes.CollectionChanged += ShapeChanged;
		}

		public override void OnDestroy()
		{
			// Matches the subscription made in OnCreate, so a destroyed fragment stops saving the
			// manager.
			_templatManager.Shapes.CollectionChanged -= ShapeChanged;
			base.OnDestroy();
		}

		private void ShapeChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			_templatManager.Save();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Returns the one RecyclerView built in OnCreate instead of inflating a layout.
			return _recyclerView;
		}

		protected void TemplateClicked(object sender, ItemClickEventArgs e)
		{
			if (_adapter is TemplateAdapter adapter)
			{
				var shape = adapter.GetItem(e.Position);
				this.TemplateClickedAction?.Invoke(shape);
			}
		}

		protected void TemplateMenuClicked(object sender, ItemClickEventArgs itemEventArgs)
		{
			var popup = new Android.Widget.PopupMenu(Activity, sender as View);
			popup.Inflate(Resource.Menu.menu_edit);
			popup.MenuItemClick += (s, e) =>
			{
				if (e.Item.ItemId == Resource.Id.remove)
				{
					this.ConfirmToDeleteShape(itemEventArgs.Position);
				}
			};
			popup.Show();
		}

		protected virtual RecyclerView.Adapter GetAdapter()
		{
			var adapter = new TemplateAdapter()
			{
				IsPad = Setting.IsPad(),
				ShapeViewHeight = DeviceUtil.Dip2Px(Activity, 50),
				ShapeViewWidth = DeviceUtil.Dip2Px(Activity, 50),
				MenuEnable = true
			};

			adapter.ItemMenuClicked += TemplateMenuClicked;
			if (!Setting.IsPad())
			{
				adapter.ItemClicked += TemplateClicked;
			}
			adapter.Data = LoadTemplates();
			return adapter;
		}

		protected virtual void SetRecyclerViewDecoration()
		{
			this._recyclerView.AddItemDecoration(new DividerItemDecoration(Activity, DividerItemDecoration.Vertical));
		}

		protected virtual List<IShape> LoadTemplates()
		{
			// Storage is read only when the manager has no shapes yet, so later screens reuse the
			// shapes already loaded.
			if (_templatManager.Shapes == null || _templatManager.Shapes.Count == 0)
			{
				_templatManager.FillShapes(_templatManager.Load());
			}

			// ToList returns a copy, so changes to the adapter list do not change the manager's
			// collection.
			return _templatManager.Shapes.ToList();
		}

		private void ConfirmToDeleteShape(int position)
		{
			var dlg = MessageDialogFragment.Create(this, this.GetString(Resource.String.string_confirm_delete_product), this.GetString(Resource.String.confirm_deletion_will_remove), (d) =>
			{
				d.Dismiss();
				this.DeleteTemplate(position);
			});
			dlg.Show(this.ChildFragmentManager, string.Empty);
		}

		private void DeleteTemplate(int position)
		{
			if (_adapter is TemplateAdapter adapter)
			{
				var shape = adapter.GetItem(position);
				// Removing the shape from the manager raises CollectionChanged, and ShapeChanged
				// then saves the manager.
				adapter.RemoveDataAt(position);
				_templatManager.Shapes.Remove(shape);
			}
		}
	}
}
