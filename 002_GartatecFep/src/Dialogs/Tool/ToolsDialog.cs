/*
 * Shows the drawing tools as a grid split into titled sections, hosted in a DialogFragment, in a
 * screen-sized popup, or in a smaller popup of frequently used tools. ToolItem.CreateToolList
 * builds the section titles and tool cells, adding an import section only when the license enables
 * plan images. ToolsAdapter renders titles and cells as two view types, and ToolsSpanSizeLookup
 * lets a title fill a whole grid row. Tapping a cell passes the item's Name string resource id to
 * the host's OnToolClicked and dismisses the host. Tapping a cell's description icon shows its
 * Description string as a toast.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Views;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Setting;
using Gartatec.Utilities;
using System.Collections.Generic;

namespace Gartatec.Fep.Dialogs.Tool
{
    public class ToolsDialog : DialogFragment
    {
        /// <summary>
        /// Receives the Name resource id of the tapped tool; if unset, a tap only dismisses the
        /// dialog.
        /// </summary>
        public System.Action<int> OnToolClicked;

        private ToolsAdapter _toolsAdapter;

        /// <summary>
        /// The adapter is built here, before OnCreateView, so InitViews can attach it; the license
        /// is checked once each time the fragment is created.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            bool isImportEnable = M2Client.Instance.License.IsPlanImageEnabled();
            _toolsAdapter = new ToolsAdapter() { Data = ToolItem.CreateToolList(isImportEnable) };
            _toolsAdapter.ItemClicked += (s, e) =>
            {
                OnToolCellClicked(e.Position);
            };
            _toolsAdapter.ItemMenuClicked += (s, e) =>
            {
                ShowCellDescription(e.Position);
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The no-title feature must be requested before the content is attached.
            Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            View v = inflater.Inflate(Resource.Layout.dialog_tools, container);
            InitViews(v);
            return v;
        }

        public override void OnResume()
        {
            base.OnResume();
            SetScreenSize();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SetScreenSize();
        }

        /// <summary>
        /// Applies only on phones: full screen width, 90% of screen height, anchored at the bottom,
        /// no decor padding, white background. Example: a 2000px-tall screen gives a 1800px dialog.
        /// It is called from both OnResume and OnConfigurationChanged so the size is reapplied
        /// after rotation.
        /// </summary>
        private void SetScreenSize()
        {
            if (!ValvoLio.Setting.Setting.IsPad())
            {
                var window = Dialog.Window;
                window.DecorView.SetPadding(0, 0, 0, 0);
                WindowManagerLayoutParams lp = window.Attributes;
                lp.Width = DeviceUtil.GetScreenWidth(Context);
                lp.Height = (int)(DeviceUtil.GetScreenHeight(Context) * 0.9);
                lp.Gravity = GravityFlags.Bottom;
                window.Attributes = lp;
                window.SetBackgroundDrawable(new ColorDrawable(Color.White));
            }
        }

        private void InitViews(View view)
        {
            var closeButton = view.FindViewById<TextView>(Resource.Id.closeButton);
            closeButton.Visibility = ViewStates.Visible;
            closeButton.Click += (s, e) =>
            {
                Dismiss();
            };

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // Titles take all three columns, so each section starts on a new row; cells take one
            // column each.
            int spanCount = 3;
            var gridLayoutManager = new GridLayoutManager(Context, spanCount);
            gridLayoutManager.SetSpanSizeLookup(new ToolsSpanSizeLookup()
            {
                GetSpanSizeFunc = (position) =>
                {
                    return _toolsAdapter.GetItem(position).IsTitle ? spanCount : 1;
                }
            });
            recyclerView.SetLayoutManager(gridLayoutManager);
            recyclerView.SetAdapter(_toolsAdapter);
        }

        /// <summary>
        /// Title rows ignore taps and leave the dialog open.
        /// </summary>
        private void OnToolCellClicked(int position)
        {
            var item = _toolsAdapter.GetItem(position);
            if (item.IsTitle) return;

            OnToolClicked?.Invoke(item.Name);
            Dismiss();
        }

        private void ShowCellDescription(int position)
        {
            var item = _toolsAdapter.GetItem(position);
            // Description 0 means the cell has none; ShowCell hides the icon for such cells.
            if (item.Description > 0)
            {
                NotificationHelper.ShowToast(item.Description);
            }
        }
    }

    /// <summary>
    /// Chooses the view type per position from IsTitle: title rows use a text layout and cells use
    /// ToolCellView. Item taps and description-icon taps reach the host through the base adapter's
    /// ItemClicked and ItemMenuClicked events.
    /// </summary>
    public class ToolsAdapter : RecyclerViewAdapter<ToolItem>
    {
        private class TitleViewHolder : BaseViewHolder
        {
            private static View CreateItemView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.cell_tools_title);
            }

            public TextView TitleTextView { get; private set; }

            public TitleViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateItemView(parent), callback)
            {
                TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.titleTextView);
            }
        }

        private class CellViewHolder : BaseViewHolder
        {
            public ToolCellView ToolCellView { get; private set; }

            public CellViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(new ToolCellView(parent.Context), callback)
            {
                ToolCellView = (ToolCellView)ItemView;

                // The icon tap is forwarded as a menu click, and only after IsPositionValid has
                // checked the current AdapterPosition.
                ToolCellView.DescriptionImageView.Click += (s, e) =>
                {
                    if (IsPositionValid(AdapterPosition))
                    {
                        callback?.OnMenuClick(this, ToolCellView.DescriptionImageView, AdapterPosition);
                    }
                };
            }
        }

        private const int VIEW_TYPE_TITLE = 0;

        private const int VIEW_TYPE_CELL = 1;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The as casts match because OnCreateViewHolder built the holder for the same view
            // type.
            switch (GetItemViewType(position))
            {
                case VIEW_TYPE_TITLE:
                    ShowTitle(holder as TitleViewHolder, position);
                    break;
                case VIEW_TYPE_CELL:
                    ShowCell(holder as CellViewHolder, position);
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder viewHolder;
            // Any view type other than the title type gets a cell holder.
            if (viewType == VIEW_TYPE_TITLE)
            {
                viewHolder = new TitleViewHolder(parent, this);
            }
            else
            {
                viewHolder = new CellViewHolder(parent, this);
            }
            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            return GetItem(position).IsTitle ? VIEW_TYPE_TITLE : VIEW_TYPE_CELL;
        }

        private void ShowTitle(TitleViewHolder holder, int position)
        {
            var item = GetItem(position);
            holder.TitleTextView.SetText(item.Name);
        }

        private void ShowCell(CellViewHolder holder, int position)
        {
            var item = GetItem(position);
            holder.ToolCellView.IconImageView.SetImageResource(item.Icon);
            holder.ToolCellView.NameTextView.SetText(item.Name);
            // Cells with Description 0 have their description icon removed from layout.
            holder.ToolCellView.DescriptionImageView.Visibility = item.Description == 0 ? ViewStates.Gone : ViewStates.Visible;
        }
    }

    /// <summary>
    /// Name and Description hold string resource ids and Icon a drawable resource id; title items
    /// keep Icon and Description at 0.
    /// </summary>
    public class ToolItem
    {
        /// <summary>
        /// The base list has three sections holding 3, 5 and 4 cells, which makes 15 items with
        /// titles; enabling import adds a fourth section at the end for 19 items. List order is the
        /// display order, and click positions index into it.
        /// </summary>
        public static List<ToolItem> CreateToolList(bool isImportEnable)
        {
            var list = new List<ToolItem>
            {
                CreateTitle(Resource.String.tools_diagram_title),
                CreateCell(Resource.Drawable.ic_tool_add_wall, Resource.String.tool_free_draw),
                CreateCell(Resource.Drawable.ic_tool_add_room, Resource.String.tool_room_by_size),
                CreateCell(Resource.Drawable.ic_tool_add_room, Resource.String.tool_drag_to_size),
                CreateTitle(Resource.String.tools_tool_title),
                CreateCell(Resource.Drawable.ic_tool_view_all, Resource.String.tool_door),
                CreateCell(Resource.Drawable.ic_tool_horizontal_flip, Resource.String.tool_stair),
                CreateCell(Resource.Drawable.ic_tool_add_label, Resource.String.tool_shower),
                CreateCell(Resource.Drawable.ic_tool_add_measurements, Resource.String.tool_elevation),
                CreateCell(Resource.Drawable.ic_tool_erase, Resource.String.tool_tabs),
                CreateTitle(Resource.String.tools_review_title),
                CreateCell(Resource.Drawable.ic_tool_help, Resource.String.tool_note),
                CreateCell(Resource.Drawable.ic_tool_video, Resource.String.tool_handwriting),
                CreateCell(Resource.Drawable.ic_tool_feedback, Resource.String.tool_legend),
                CreateCell(Resource.Drawable.ic_tool_mail, Resource.String.tool_dimension)
            };
            if (isImportEnable)
            {
                list.AddRange(
                    new List<ToolItem>
                    {
                        CreateTitle(Resource.String.tools_import_title),
                        CreateCell(Resource.Drawable.ic_tool_import, Resource.String.tool_image),
                        CreateCell(Resource.Drawable.ic_tool_import_mapping, Resource.String.tool_scale),
                        CreateCell(Resource.Drawable.ic_tool_import_export_setting, Resource.String.tool_pdf)
                    }
                );
            }

            return list;
        }

        private static ToolItem CreateTitle(int name)
        {
            return new ToolItem()
            {
                IsTitle = true,
                Name = name
            };
        }

        /// <summary>
        /// Description defaults to 0, which hides the description icon.
        /// </summary>
        private static ToolItem CreateCell(int icon, int name, int description = 0)
        {
            return new ToolItem()
            {
                IsTitle = false,
                Icon = icon,
                Name = name,
                Description = description
            };
        }

        public bool IsTitle { get; set; }

        public int Icon { get; set; }

        public int Name { get; set; }

        public int Description { get; set; }
    }

    public class ToolsSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        public System.Func<int, int> GetSpanSizeFunc { private get; set; }

        public override int GetSpanSize(int position)
        {
            // Falls back to a span of 1 when no function is set.
            return GetSpanSizeFunc?.Invoke(position) ?? 1;
        }
    }

    /// <summary>
    /// Same tool list as ToolsDialog, shown as a popup whose width is capped at 500dp, with the
    /// close button hidden and a column count that depends on that width.
    /// </summary>
    public class ToolsPopupWindow : PopupWindow
    {
        public System.Action<int> OnToolClicked;

        private ToolsAdapter _toolsAdapter;

        public ToolsPopupWindow(Context context) : base(context)
        {
            InitViews(context);
        }

        private void InitViews(Context context)
        {
            var windowBackgroundDrawable = ContextCompat.GetDrawable(context, Resource.Drawable.popup_window_background);
            SetBackgroundDrawable(windowBackgroundDrawable);
            // Width is set before GetSpanCount reads it to pick the column count.
            Width = GetWindowWidth(context);
            // Focusable lets the popup take input focus while it is shown.
            Focusable = true;

            bool isImportEnable = M2Client.Instance.License.IsPlanImageEnabled();
            _toolsAdapter = new ToolsAdapter() { Data = ToolItem.CreateToolList(isImportEnable) };
            _toolsAdapter.ItemClicked += (s, e) =>
            {
                OnToolCellClicked(e.Position);
            };
            _toolsAdapter.ItemMenuClicked += (s, e) =>
            {
                ShowCellDescription(e.Position);
            };

            var view = LayoutInflater.From(context).Inflate(Resource.Layout.dialog_tools, null);
            var closeButton = view.FindViewById<TextView>(Resource.Id.closeButton);
            closeButton.Visibility = ViewStates.Gone;
            closeButton.Click += (s, e) =>
            {
                Dismiss();
            };

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            int spanCount = GetSpanCount(context, Width);
            var gridLayoutManager = new GridLayoutManager(context, spanCount);
            gridLayoutManager.SetSpanSizeLookup(new ToolsSpanSizeLookup()
            {
                GetSpanSizeFunc = (position) =>
                {
                    return _toolsAdapter.GetItem(position).IsTitle ? spanCount : 1;
                }
            });
            recyclerView.SetLayoutManager(gridLayoutManager);
            recyclerView.SetAdapter(_toolsAdapter);

            ContentView = view;
        }

        /// <summary>
        /// Returns the smaller of the screen width and 500dp. Example: a 1080px-wide screen at
        /// density 3 gives 500dp = 1500px, so the width is 1080px.
        /// </summary>
        private int GetWindowWidth(Context context)
        {
            int screenWidth = DeviceUtil.GetScreenWidth(context);
            int dip500 = DeviceUtil.Dip2Px(context, 500);
            return dip500 > screenWidth ? screenWidth : dip500;
        }

        /// <summary>
        /// Three columns when the width is under 500dp, else four; since GetWindowWidth caps the
        /// width at 500dp, four columns appear only when the screen is at least that wide. Example:
        /// 1080px &lt; 1500px gives 3.
        /// </summary>
        private int GetSpanCount(Context context, int width)
        {
            if (width < DeviceUtil.Dip2Px(context, 500))
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        private void ShowCellDescription(int position)
        {
            var item = _toolsAdapter.GetItem(position);
            if (item.Description > 0)
            {
                NotificationHelper.ShowToast(item.Description);
            }
        }

        private void OnToolCellClicked(int position)
        {
            var item = _toolsAdapter.GetItem(position);
            if (item.IsTitle) return;

            OnToolClicked?.Invoke(item.Name);
            Dismiss();
        }
    }

    /// <summary>
    /// A fixed 250dp popup showing four frequently used tools in two columns with no section
    /// titles.
    /// </summary>
    public class FrequentlyUsedToolPopupWindow : PopupWindow
    {
        public System.Action<int> OnToolClicked;

        private ToolsAdapter _toolsAdapter;

        public FrequentlyUsedToolPopupWindow(Context context) : base(context)
        {
            InitViews(context);
        }

        private void InitViews(Context context)
        {
            var windowBackgroundDrawable = ContextCompat.GetDrawable(context, Resource.Drawable.popup_window_background);
            SetBackgroundDrawable(windowBackgroundDrawable);

            Focusable = true;
            Width = DeviceUtil.Dip2Px(context, 250);
            _toolsAdapter = new ToolsAdapter() { Data = CreateTools() };
            _toolsAdapter.ItemClicked += (s, e) =>
            {
                var item = _toolsAdapter.GetItem(e.Position);
                // OnToolClicked is called without a null check, so it must be assigned before any
                // cell is tapped.
                OnToolClicked(item.Name);
                Dismiss();
            };
            _toolsAdapter.ItemMenuClicked += (s, e) =>
            {
                ShowCellDescription(e.Position);
            };

            RecyclerView recyclerView = new RecyclerView(context);
            // No span lookup is set, so every item takes one of the two columns; this list has no
            // title rows.
            recyclerView.SetLayoutManager(new GridLayoutManager(context, 2));
            recyclerView.SetAdapter(_toolsAdapter);
            ContentView = recyclerView;
        }

        private void ShowCellDescription(int position)
        {
            var item = _toolsAdapter.GetItem(position);
            if (item.Description > 0)
            {
                Com.Pelvizo.Utilcode.Util.ToastUtils.ShowShort(item.Description);
            }
        }

        /// <summary>
        /// The first three cells carry descriptions and show the description icon; the measurements
        /// cell has none, so its icon is hidden.
        /// </summary>
        private List<ToolItem> CreateTools()
        {
            return new List<ToolItem>
            {
                CreateCell(Resource.Drawable.ic_tool_add_wall, Resource.String.tools_add_empty_layer, Resource.String.tools_add_empty_layer_description),
                CreateCell(Resource.Drawable.ic_tool_add_room, Resource.String.tools_add_room_diagram, Resource.String.tools_add_room_diagram_description),
                CreateCell(Resource.Drawable.ic_tool_add_room, Resource.String.tools_add_empty_room, Resource.String.tools_add_empty_room_description),
                CreateCell(Resource.Drawable.ic_tool_add_measurements, Resource.String.tool_add_measurements),
            };
        }

        private ToolItem CreateCell(int icon, int name, int description = 0)
        {
            return new ToolItem()
            {
                IsTitle = false,
                Icon = icon,
                Name = name,
                Description = description
            };
        }
    }
}
