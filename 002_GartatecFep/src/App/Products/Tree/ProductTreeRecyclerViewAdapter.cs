/*
 * Flattens a product tree into the adapter's row list, showing at most two levels below the root.
 * The root's children appear at indent 0 and their children at indent 1; deeper nodes are never
 * added. Setting RootNode, ExpandAll and CollaspeAll rebuild the whole list, and the last two also
 * notify the adapter. A tap on a top-level folder instead inserts or removes its child rows in
 * place. The view holders read IndentLevel and Expanded, which the build writes onto the shared
 * node objects, to set indentation and arrow state.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Production;
using System.Collections.Generic;
using Android.Graphics;

namespace Gartatec.Fep.App.Products.Tree
{
    public class ProductTreeRecyclerViewAdapter : RecyclerViewAdapter<ProductTreeNode>
    {
        ProductTreeNode _rootNode;

        /// <summary>
        /// The setter rebuilds Data fully expanded. A null value leaves the list empty.
        /// </summary>
        public ProductTreeNode RootNode
        {
            get => _rootNode;
            set
            {
                _rootNode = value;
                BuildTree(_rootNode);
            }
        }

        public ProductTreeRecyclerViewAdapter()
        {
            Data = new List<ProductTreeNode>();
        }

        /// <summary>
        /// Only top-level folders expand and collapse in place. Rows at indent 1 and all leaves go
        /// to the base click handling.
        /// </summary>
        public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
        {
            var node = GetItem(position);
            if (node.IsFolder && node.IndentLevel == 0)
            {
                ToggleNode(viewHolder as FolderViewHolder, node);
            }
            else
            {
                base.OnItemClick(viewHolder, view, position);
            }
        }

        public override int GetItemViewType(int position)
        {
            var node = GetItem(position);
            // Every non-leaf node, including an empty folder, uses the folder layout.
            return node.IsLeaf ? (int)ViewType.Leaf : (int)ViewType.Folder;
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder = null;

            // GetItemViewType only produces these two values, so the null fallback is never
            // reached through it.
            switch ((ViewType)viewType)
            {
                case ViewType.Leaf:
                    holder = new LeafViewHolder(parent, this);
                    break;
                case ViewType.Folder:
                    holder = new FolderViewHolder(parent, this);
                    break;
            }

            return holder;
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            (holder as ProductTreeViewHolder).ShowItemInfo(item);
        }

        /// <summary>
        /// The root itself is never shown. Data is cleared first, so a null node leaves no rows.
        /// </summary>
        private void BuildTree(ProductTreeNode node, bool expand = true)
        {
            Data.Clear();
            if (node == null)
            {
                return;
            }
            
            foreach (var child in node.Children)
            {
                BuildTree(child, 0, expand);
            }        
        }

        void BuildTree(ProductTreeNode node, int indentLevel, bool expand)
        {
            // Depth cap: for root → A → B → C, A gets indent 0 and B gets indent 1, but C is never
            // added.
            if(indentLevel>1)
            {
                return;
            }

            node.IndentLevel = indentLevel;
            node.Expanded = expand;
            Data.Add(node);

            // When expand is false, a level-0 folder is added and marked collapsed, but its
            // children are skipped.
            if (!node.IsLeaf & expand)
            {
                foreach (var child in node.Children)
                {
                    BuildTree(child, indentLevel + 1, expand);
                }
            }
        }

        void ToggleNode(FolderViewHolder holder, ProductTreeNode node)
        {
            // The children's rows are assumed to sit directly after the folder. This holds because
            // only level-0 folders toggle and level-1 nodes never get rows beneath them. Example:
            // a folder at row 3 with 4 children covers rows 4 to 7.
            var index = Data.IndexOf(node) + 1;

            if (node.Expanded)
            {
                var count = node.Children.Count;
                RemoveRange(index, count);
            }
            else
            {
                InsertRange(index, node.Children);
            }

            node.Expanded = !node.Expanded;
            // The arrow turns to 90° when expanded and 0° when collapsed, over 200 ms. This
            // matches the static rotation that ShowItemInfo sets when binding.
            var rotation = node.Expanded ? 90 : 0;
            holder.ArrowImageView.Animate().Rotation(rotation).SetDuration(200).Start();
        }

        public void ExpandAll()
        {
            if (RootNode == null) return;

            BuildTree(RootNode);
            NotifyDataSetChanged();
        }

        public void CollaspeAll()
        {
            if (RootNode == null) return;

            BuildTree(RootNode, false);
            NotifyDataSetChanged();
        }

        enum ViewType
        {
            Leaf,
            Folder,
        }

        class FolderViewHolder : ProductTreeViewHolder
        {            
            static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.widget_product_tree_item_folder);
            }

            public ImageView ArrowImageView { get; private set; }

            public TextView TitleTextView { get; private set; }

            public ImageView MenuImageView { get; private set; }
            public FolderViewHolder(ViewGroup parent, IItemViewActionCallback callback) 
                : base (CreateView(parent), callback)
            {
                ArrowImageView = ItemView.FindViewById<ImageView>(Resource.Id.arrowImageView);
                TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.titleTextView);
                MenuImageView = ItemView.FindViewById<ImageView>(Resource.Id.menuImageView);
                // AdapterPosition is read at click time and forwarded only if IsPositionValid
                // accepts it.
                MenuImageView.Click += (s, e) =>
                {
                    if (IsPositionValid(AdapterPosition))
                    {
                        callback?.OnMenuClick(this, s as View, AdapterPosition);
                    }
                };
            }

            public override void ShowItemInfo(ProductTreeNode item)
            {
                base.ShowItemInfo(item);

                ArrowImageView.Rotation = item.Expanded ? 90 : 0;
                // The arrow is shown only on top-level folders, the only rows that toggle.
                ArrowImageView.Visibility = item.IndentLevel == 0 ? ViewStates.Visible : ViewStates.Gone;

                TitleTextView.Text = item.Title;
            }
        }

        class LeafViewHolder : ProductTreeViewHolder
        {
            public ImageView ImageView { get; private set; }

            public TextView TitleTextView { get; private set; }

            public TextView DetailTextView { get; private set; }

            public ImageView MenuImageView { get; private set; }

            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.product_tree_item_leaf);
            }

            public LeafViewHolder(ViewGroup parent, IItemViewActionCallback callback) 
                : base (CreateView(parent), callback)
            {
                ImageView = ItemView.FindViewById<ImageView>(Resource.Id.imageView);
                TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.titleTextView);
                DetailTextView = ItemView.FindViewById<TextView>(Resource.Id.detailTextView);
                MenuImageView = ItemView.FindViewById<ImageView>(Resource.Id.menuImageView);
                ImageView.SetScaleType(Android.Widget.ImageView.ScaleType.CenterCrop);

                MenuImageView.Click += (s, e) =>
                {
                    if (IsPositionValid(AdapterPosition))
                    {
                        callback?.OnMenuClick(this, s as View, AdapterPosition);
                    }
                };
            }

            public override void ShowItemInfo(ProductTreeNode item)
            {
                base.ShowItemInfo(item);

                var product = item.Product;

                // Each bind computes colour, title, detail text and texture bitmap again from the
                // product.
                var color = product.DisplayColor.ToColor();

                var title = ProductHelper.GetProductTitle(product);

                var detailText = product.GetDetailText(ItemView.Context, null);

                // The texture bitmap is loaded from file on every bind, through
                // FromFileLessThanSize with a limit of 200.
                var bitmap = BitmapHelper.FromFileLessThanSize(ProductHelper.GetTexturePath(product), 200);

                ImageView.SetBackgroundColor(color);
                ImageView.SetImageBitmap(bitmap);
                TitleTextView.Text = title;
                DetailTextView.Text = detailText;
            }
        }

        abstract class ProductTreeViewHolder : BaseViewHolder
        {
            int _padding;
            int _indentPadding;
            protected BitmapThumbnailLoader BitmapThumbnailLoader => AppContext.Default.BitmapThumbnailLoader;

            public ProductTreeViewHolder(View itemView, IItemViewActionCallback callback)
                : base(itemView, callback)
            {
                // Left padding is 10 dp plus 30 dp per indent level. Example: indent 1 gives 40 dp
                // on the left and 10 dp on the other sides.
                _padding = DeviceUtil.Dip2Px(itemView.Context, 10);
                _indentPadding = DeviceUtil.Dip2Px(itemView.Context, 30);
            }

            public virtual void ShowItemInfo(ProductTreeNode item)
            {
                ItemView.SetPadding(_padding + _indentPadding * item.IndentLevel, _padding, _padding, _padding);
            }
        }
    }
}
