/*
 * Shows a palette of drawing templates in five tabs and lets the user drag, rename or delete them.
 * Each tab binds one manager from TemplateManagers. Switching tabs moves the collection-change
 * subscription to that manager and loads its shapes, into the shower adapter on the shower tab and
 * into the template adapter otherwise. It also picks the item decoration that draws group labels.
 * The drag recycler view calls back here for the drag shadow and the drag payload, both resolved
 * by position in whichever adapter the shower flag selects. Changes to the current manager's
 * collection update the list and save the manager.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Templates;
using Gartatec.Fep.Views;
using Gartatec.Fep.Widget;
using Gartatec.ValvoLio.Setting;
using Gartatec.Revertible;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// GetGroupLabel serves as the LabelDecoration callback, and the Show…Page methods switch tabs
    /// from outside.
    /// </summary>
    public class WidgetsContainerFragment : Fragment, LabelDecoration.IDecorationCallback, IOpenWidgets
    {
        private DragRecyclerView _dragRecyclerView;

        private TemplateAdapter _adapter;

        private ShowerTemplateAdapter _showerAdapter;

        private LabelDecoration _labelGroupDecoration;

        private DividerItemDecoration _labelDecoration;

        private RadioGroup _widgetsGroup;

        private TemplateManager _templateManager;

        /// <summary>
        /// Reused for every drag shadow: AdjustCoordinate writes into it, and its offset is then
        /// shifted to the touch point.
        /// </summary>
        private Coordinate _coordinate = new();

        /// <summary>
        /// 50 dp in pixels. It is the size of each template preview and of the box handed to
        /// AdjustCoordinate for the drag shadow.
        /// </summary>
        private int _shapeSize;

        /// <summary>
        /// The shower tab uses its own adapter, so every position lookup branches on this.
        /// </summary>
        private bool IsShowerClicked => _widgetsGroup.CheckedRadioButtonId == SHOWER_TAB_ID;

        private HorizontalScrollView _scrollView;

        private const int OPENING_TAB_ID = Resource.Id.opening_template_tab_button;

        private const int ROOM_TAB_ID = Resource.Id.sqft_template_tab_button;

        private const int CUTOUT_TAB_ID = Resource.Id.cutout_template_tab_button;

        private const int STAIR_TAB_ID = Resource.Id.stair_template_tab_button;

        private const int SHOWER_TAB_ID = Resource.Id.shower_template_tab_button;

        public static WidgetsContainerFragment NewInstance()
        {
            return new WidgetsContainerFragment();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Computed before InitAdapter, because the template adapter takes its preview size
            // from it.
            _shapeSize = DeviceUtil.Dip2Px(Activity, 50);
            InitAdapter();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.widgets_container_fragment, container, false);

            InitView(view);

            return view;
        }

        private void InitView(View view)
        {
            _labelGroupDecoration = new LabelDecoration(Activity, this);
            _labelDecoration = new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);

            _dragRecyclerView = view.FindViewById<DragRecyclerView>(Resource.Id.widgets_recycler_view);

            // The recycler view asks these two hooks for the picture and the payload of the item
            // being dragged.
            _dragRecyclerView.DrawDragShadowAction = DrawDragShadow;

            _dragRecyclerView.DragDataFunc = DragDataFunc;

            _dragRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

            _dragRecyclerView.SetAdapter(_adapter);

            _widgetsGroup = view.FindViewById<RadioGroup>(Resource.Id.template_toggle_group);

            // The listener is attached before Check, so the default Opening tab is loaded through
            // SwitchWidgetsView.
            _widgetsGroup.CheckedChange += (s, e) => { SwitchWidgetsView(e.CheckedId); };

            // 默认打开页面
            _widgetsGroup.Check(OPENING_TAB_ID);

            _scrollView = view.FindViewById<HorizontalScrollView>(Resource.Id.widget_group_scroll_view);
        }

        /// <summary>
        /// AdjustCoordinate gets the shape and the square preview size. The touch point is then
        /// added to the resulting offset, and the shape is drawn with the Template view option
        /// pushed. For example, an adjusted offset of (5, 10) and a point of (20, 30) give an
        /// offset of (25, 40). The point argument itself is changed by this addition.
        /// </summary>
        private void DrawDragShadow(Canvas canvas, PointF point, int position)
        {
            var shape = GetItemShape(position);

            if (shape == null)
            {
                return;
            }

            ShapeHelper.AdjustCoordinate(shape, _shapeSize, _shapeSize, _coordinate);

            point.X += (float)_coordinate.Offset.X;
            point.Y += (float)_coordinate.Offset.Y;

            _coordinate.Offset = point.ToPoint2d();

            DrawerManager.PushViewOption(ViewOption.Template);

            shape.Draw(canvas, _coordinate);

            // Popped right after drawing, so the pushed option applies only to this shadow.
            DrawerManager.PopViewOption();
        }

        /// <summary>
        /// On the shower tab, an item with a positive CurbSide drags that number instead of its
        /// shape; every other item drags its shape.
        /// </summary>
        private object DragDataFunc(int position)
        {
            if (IsShowerClicked)
            {
                var groupInfo = _showerAdapter.GetItem(position);
                if (groupInfo.CurbSide > 0)
                {
                    return groupInfo.CurbSide;
                }
            }

            return GetItemShape(position);
        }

        private void InitAdapter()
        {
            // Item menus on this adapter are turned off for the Opening tab and on for the other
            // template tabs by SwitchWidgetsView.
            _adapter = new TemplateAdapter
            {
                IsPad = Setting.IsPad(),
                ShapeViewHeight = _shapeSize,
                ShapeViewWidth = _shapeSize,
                MenuEnable = true,
            };

            _adapter.ItemMenuClicked += TemplateMenuClicked;

            _showerAdapter = new ShowerTemplateAdapter
            {
                IsPad = Setting.IsPad(),
                ShapeViewHeight = DeviceUtil.Dip2Px(Activity, 50),
                ShapeViewWidth = DeviceUtil.Dip2Px(Activity, 50),
            };

            _showerAdapter.ItemMenuClicked += ShowerMenuClicked;
        }

        /// <summary>
        /// The position comes from the click event and is captured by the menu handler, so delete
        /// or rename acts on the item whose menu was opened.
        /// </summary>
        private void ShowerMenuClicked(object sender, ItemClickEventArgs itemEventArgs)
        {
            var popup = new PopupMenu(Activity, sender as View);
            popup.Inflate(Resource.Menu.shower_menu);
            popup.MenuItemClick += (s, ea) =>
            {
                switch (ea.Item.ItemId)
                {
                    case Resource.Id.delete:

                        ConfirmToDeleteShape(itemEventArgs.Position);

                        break;
                    case Resource.Id.rename:

                        RenameShape(itemEventArgs.Position);

                        break;
                }
            };
            popup.Show();
        }

        /// <summary>
        /// Renaming applies only to labelled shapes, and an unchanged name does nothing. A shape
        /// tied to a model is renamed inside a CommandMgr scope that is committed there. A shape
        /// without a model is renamed and its manager saved. Either way the shower list is reloaded
        /// from the manager so it shows the new name.
        /// </summary>
        private void RenameShape(int position)
        {
            var shape = GetItemShape(position);

            if (shape is ILabelShape ls)
            {
                NotificationHelper.ShowEditTextDialog(Context,
                    GetString(Resource.String.UpdateRoomNameBody), s =>
                    {
                        if (ls.Label.Equals(s))
                        {
                            return;
                        }

                        if (ls.Model != null)
                        {
                            using (ls.Model.CommandMgr.Start())
                            {
                                ls.Label = s;
                                ls.Model.CommandMgr.Commit();
                            }
                        }
                        else
                        {
                            ls.Label = s;
                            _templateManager.Save();
                        }

                        _showerAdapter.Data = _showerAdapter.LoadShowerShapes(_templateManager);
                        _showerAdapter.NotifyDataSetChanged();
                    }, ls.Label);
            }
        }

        private void TemplateMenuClicked(object sender, ItemClickEventArgs itemEventArgs)
        {
            var popup = new PopupMenu(Activity, sender as View);
            popup.Inflate(Resource.Menu.delete_menu);
            popup.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.delete)
                {
                    ConfirmToDeleteShape(itemEventArgs.Position);
                }
            };
            popup.Show();
        }

        /// <summary>
        /// Deletion runs only after the user confirms with OK; the dialog is dismissed before the
        /// template is removed.
        /// </summary>
        private void ConfirmToDeleteShape(int position)
        {
            MessageDialogFragment.Create(this, GetString(Resource.String.DeleteDoorConfirmBody),
                GetString(Resource.String.OK), d =>
                {
                    d.Dismiss();
                    DeleteTemplate(position);
                }).Show(ChildFragmentManager, string.Empty);
        }

        /// <summary>
        /// Both decorations are removed first, so only the one the new tab adds remains. The
        /// previous manager's handler is detached, so only the current manager's changes reach
        /// ShapeChanged.
        /// </summary>
        private void SwitchWidgetsView(int checkedId)
        {
            _dragRecyclerView.RemoveItemDecoration(_labelGroupDecoration);
            _dragRecyclerView.RemoveItemDecoration(_labelDecoration);

            if (_templateManager != null)
            {
                _templateManager.Shapes.CollectionChanged -= ShapeChanged;
            }

            switch (checkedId)
            {
                case OPENING_TAB_ID:

                    _templateManager = TemplateManagers.Door;

                    _templateManager.Shapes.CollectionChanged += ShapeChanged;

                    SetTemplateRecyclerView(_labelGroupDecoration, false);

                    // Window templates are appended to the adapter's copy of the door list. This
                    // tab therefore shows doors followed by windows, while only the door manager
                    // is observed.
                    foreach (IShape win in TemplateManagers.Window.Shapes)
                    {
                        _adapter.Data.Add(win);
                    }

                    _dragRecyclerView.SetAdapter(_adapter);

                    break;

                case ROOM_TAB_ID:

                    _templateManager = TemplateManagers.Room;

                    SetTemplateRecyclerView(_labelDecoration, true);

                    _templateManager.Shapes.CollectionChanged += ShapeChanged;

                    _dragRecyclerView.SetAdapter(_adapter);

                    break;

                case CUTOUT_TAB_ID:

                    _templateManager = TemplateManagers.Cutout;

                    SetTemplateRecyclerView(_labelDecoration, true);

                    _templateManager.Shapes.CollectionChanged += ShapeChanged;

                    _dragRecyclerView.SetAdapter(_adapter);

                    break;

                case STAIR_TAB_ID:

                    _templateManager = TemplateManagers.Stairway;

                    SetTemplateRecyclerView(_labelDecoration, true);

                    _templateManager.Shapes.CollectionChanged += ShapeChanged;

                    _dragRecyclerView.SetAdapter(_adapter);

                    break;

                case SHOWER_TAB_ID:

                    _templateManager = TemplateManagers.Shower;

                    _dragRecyclerView.AddItemDecoration(_labelGroupDecoration);

                    _dragRecyclerView.SetAdapter(_showerAdapter);
                    // The shower tab attaches its own adapter and fills it from the shower
                    // manager, without going through SetTemplateRecyclerView.
                    _showerAdapter.Data = _showerAdapter.LoadShowerShapes(_templateManager);
                    _templateManager.Shapes.CollectionChanged += ShapeChanged;

                    break;
            }

            // Both adapters are notified, whichever one is attached.
            _adapter.NotifyDataSetChanged();
            _showerAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// On an add, the shower list is reloaded in full, while the template list inserts only the
        /// manager's last shape, which assumes adds land at the end. Every change, removals
        /// included, saves the manager.
        /// </summary>
        private void ShapeChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (IsShowerClicked)
                {
                    _showerAdapter.Data = _showerAdapter.LoadShowerShapes(_templateManager);
                    _showerAdapter.NotifyDataSetChanged();
                }
                else
                {
                    _adapter.InsertData(_templateManager.Shapes[_templateManager.Shapes.Count - 1]);
                }
            }

            _templateManager.Save();
        }

        /// <summary>
        /// Title for the label decoration: on the shower tab it is the item's title, which can be
        /// null. Otherwise it is the shape type's name, or empty when there is no item.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            if (IsShowerClicked)
            {
                return _showerAdapter.GetItem(position)?.Title;
            }

            return _adapter.GetItem(position)?.ShapeType.ToString() ?? string.Empty;
        }

        /// <summary>
        /// The manager loads from storage only when its collection is null or empty. The adapter
        /// then gets a copy made by ToList, so later edits to the adapter's list leave the manager
        /// unchanged.
        /// </summary>
        private void SetTemplateRecyclerView(RecyclerView.ItemDecoration itemDecoration, bool menuEnable)
        {
            _dragRecyclerView.AddItemDecoration(itemDecoration);
            _adapter.MenuEnable = menuEnable;

            if (_templateManager.Shapes?.Count is 0 or null)
            {
                _templateManager.FillShapes(_templateManager.Load());
            }

            _adapter.Data = _templateManager.Shapes.ToList();
        }

        /// <summary>
        /// The shape is read before its row is removed, because afterwards the position would point
        /// at the next item. Removing it from the manager raises ShapeChanged, which saves.
        /// </summary>
        private void DeleteTemplate(int position)
        {
            var shape = GetItemShape(position);

            if (IsShowerClicked)
            {
                _showerAdapter.RemoveDataAt(position);
            }
            else
            {
                _adapter.RemoveDataAt(position);
            }

            _templateManager.Shapes.Remove(shape);
        }

        public void ShowDoorPage()
        {
            // Checking raises CheckedChange, which loads the tab; the tab strip is then scrolled
            // fully to one end.
            _widgetsGroup.Check(OPENING_TAB_ID);
            _scrollView.FullScroll(FocusSearchDirection.Left);
        }

        public void ShowStairPage()
        {
            _widgetsGroup.Check(STAIR_TAB_ID);
            _scrollView.FullScroll(FocusSearchDirection.Right);
        }

        public void ShowShowerPage()
        {
            _widgetsGroup.Check(SHOWER_TAB_ID);
            _scrollView.FullScroll(FocusSearchDirection.Right);
        }

        /// <summary>
        /// A shower item wraps its shape and is unwrapped here; template items are shapes
        /// themselves.
        /// </summary>
        private IShape GetItemShape(int position)
        {
            if (!IsShowerClicked)
            {
                return _adapter.GetItem(position);
            }

            return _showerAdapter.GetItem(position).Shape;
        }
    }
}
