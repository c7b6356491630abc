/*
 * Turns a list of layers, their rooms and each room's products into one RecyclerView list with
 * three kinds of row: a layer header, a room row that folds and unfolds, and product rows that
 * appear only while their room is unfolded. Positions are not stored anywhere; GetItem walks Data
 * on every call and adds up layer and room Count values until it reaches the position. ItemCount
 * and GetItemViewType rely on the same counts. Clicking a room row flips its IsFold flag and
 * reports the inserted or removed product rows. The menu buttons on room and product rows raise
 * events that carry the row's data and its current position.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    public class DashboardRoomAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        public event EventHandler<DashboardEventArgs<DashboardRoomData>> RoomMenuClicked;
        public event EventHandler<DashboardEventArgs<DashboardProductData>> ProductMenuClicked;
        /// <summary>
        /// Raised after a room row is toggled, with that row's adapter position.
        /// </summary>
        public event EventHandler<int> FoldItem;

        /// <summary>
        /// The values are the view-type numbers shared by GetItemViewType and OnCreateViewHolder;
        /// Floor is the layer header row.
        /// </summary>
        private enum Type
		{
            Floor,
            Room,
            Product
        }

        private class LayerHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public TextView Title { get; private set; }

            public static LayerHolder Create(ViewGroup parent)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_shape_item_layer, parent, false);

                return new LayerHolder(view);
            }

            public LayerHolder(View itemView) : base(itemView)
            {
                Title = itemView.FindViewById<TextView>(Resource.Id.text_title);
            }

            public void SetData(ILayer layer)
            {
                var count = layer.Duplication;

                // A duplication of 1 or less shows the bare name; a duplication of 3 shows the
                // name followed by "(x3)".
                Title.Text = (count <= 1) ? layer.Name : string.Format("{0}(x{1})", layer.Name, count);
            }
        }

        private class RoomHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public ImageView Arrow { get; private set; }
            public TextView Name { get; private set; }
            public TextView Detail { get; private set; }
            public ImageButton Menu { get; private set; }

            public static RoomHolder Create(ViewGroup parent)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_shape_item_room, parent, false);

                return new RoomHolder(view);
            }

            public RoomHolder(View itemView) : base(itemView)
            {
                Arrow = itemView.FindViewById<ImageView>(Resource.Id.image_arrow);
                Name = itemView.FindViewById<TextView>(Resource.Id.text_title);
                Detail = itemView.FindViewById<TextView>(Resource.Id.text_detail);
                Menu = itemView.FindViewById<ImageButton>(Resource.Id.button_menu);
            }

            public void SetData(DashboardRoomData data)
            {
                // Uses the same angles FoldRoom animates to: 0 when folded, 90 when unfolded.
                Arrow.Rotation = (data.IsFold) ? 0 : 90;
                Name.Text = GetTitle(data.Shape);
                Detail.Text = GetDetail(data.Shape);

                // Visibility is set in both branches because a reused holder may still carry the
                // value from a stairway row.
                if(data.Shape is IStairway)
                {
                    Detail.Visibility = ViewStates.Gone;
                }
                else
                {
                    Detail.Visibility = ViewStates.Visible;
                }
            }

            private string GetTitle(IShape shape)
            {
                if((shape as ILabelShape) == null)
				{
                    return string.Empty;
				}

                var labelShape = shape as ILabelShape;

                // Shapes that are not top-level get -1 here, which falls into the plain-label
                // branch.
                var duplication = GetDuplication(labelShape);

				if(duplication <= 1)
				{
                    return GetShapeLabel(labelShape);
                }
				else
				{
                    return string.Format("{0}(x{1})", GetShapeLabel(labelShape), duplication);
                }
            }

            private string GetDetail(IShape shape)
			{
                // Rooms and top elevations show their perimeter followed by their area, polylines
                // show the summed length of their segments, and every other shape shows nothing.
                var room = shape as IRoom;
                var displayFloorArea = string.Empty;
                if(room != null)
                {
                    displayFloorArea = Measure.AreaToString(room.GetArea());
                    return Measure.LengthToString(room.GetPemimeter()) + " " +  displayFloorArea;
                }

                var elevation = shape as ITopElevation;

                if(elevation != null)
                {
                    // The signed area of the floor region is formatted as it is, without taking
                    // its absolute value.
                    displayFloorArea = Measure.AreaToString(elevation.Floor.GeoRegion.SignedArea);
                    return Measure.LengthToString(elevation.Floor.GeoRegion.Perimeter) + " " + displayFloorArea; 
                }

                var polyLine = shape as ITopPolyLine;

                if(polyLine != null)
                {
                    return Measure.LengthToString(polyLine.Segments.Sum(s => s.GeoLine.Length));
                }

                return string.Empty;
            }

            private int GetDuplication(ILabelShape shape)
            {
                var topLevelShape = shape as ITopLevelShape;

                if(topLevelShape != null)
				{
                    return Model.Shape.GetDuplication(topLevelShape);
				}

                return -1;
            }

            private string GetShapeLabel(ILabelShape shape)
            {
                // An unlabelled shape gets a type name plus "#". The checks run in this order, so
                // a shape matching more than one interface takes the first match.
                if(string.IsNullOrEmpty(shape.Label))
				{
					if(shape as IFepRoom != null)
					{
						return ItemView.Context.GetString(Resource.String.Piece) + "#";
					}
					else if(shape as IStairway != null)
					{
						return ItemView.Context.GetString(Resource.String.Stairway) + "#";
					}
                    else if(shape as ITopElevation != null)
                    {
                        return ItemView.Context.GetString(Resource.String.ElevationTop) + "#";
                    }
                    else if(shape as ITopPolyLine != null)
                    {
                        return ItemView.Context.GetString(Resource.String._2_1p) + "#";
                    }
                }

                // Labelled shapes, and unlabelled shapes of any other type, return their label
                // unchanged, even if it is empty.
                return shape.Label;
            }
        }

        private class ProductHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public ImageView Icon { get; private set; }
            public TextView Name { get; private set; }
            public TextView Detail { get; private set; }
            public ImageButton Menu { get; private set; }

            public static ProductHolder Create(ViewGroup parent)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.dashboard_shape_item_product, parent, false);

                return new ProductHolder(view);
            }

            public ProductHolder(View itemView) : base(itemView)
            {
                Icon = itemView.FindViewById<ImageView>(Resource.Id.image_product_icon);

                // CenterCrop fills the icon square and crops the overflow, over the product's
                // display colour set as the background.
                Icon.SetScaleType(ImageView.ScaleType.CenterCrop);

                Name = itemView.FindViewById<TextView>(Resource.Id.text_product_name);
                Detail = itemView.FindViewById<TextView>(Resource.Id.text_product_detail);
                Menu = itemView.FindViewById<ImageButton>(Resource.Id.button_product_menu);

            }

            public void SetData(DashboardProductData data)
            {
                var product = data.Product;

                var color = product.DisplayColor.ToColor();
                Icon.SetBackgroundColor(color);

                ImageLoader.LoadImage(Icon.Context, product.GetTexturePath(), Icon);

                Name.Text = product.GetProductTitle();

                // Tile patterns show no price or usage line.
                if(product is ITilePattern)
				{
                    Detail.Text = string.Empty;
				}
				else
				{
                    var detailText = GetDetailText(product, data.Parent.Assignments);

                    // An empty detail text means no usage was found, so the row shows the
                    // not-in-stock text in red. Black is set again in the other branch because a
                    // reused holder may still be red.
                    if(string.IsNullOrEmpty(detailText))
                    {
                        Detail.Text = Detail.Context.GetString(Resource.String.option_not_in_stock);
                        Detail.SetTextColor(Color.Red);
                    }
                    else
                    {
                        Detail.Text = detailText;
                        Detail.SetTextColor(Color.Black);
                    }
                }

                // Invisible rather than Gone keeps the button's space, so rows line up whether or
                // not the menu shows.
                Menu.Visibility = ShowMenu(data) ? ViewStates.Visible : ViewStates.Invisible;
            }

            private string GetDetailText(IProduct product, List<IAssignment> assignments)
			{
                // Uses the box price when the product is sold by the box, otherwise the unit
                // price, and formats it as currency for the current culture.
                var prefix = (product.SellByBox ? product.BoxSalesPrice : product.SalesPrice).ToString("C");

                var usageString = GetUsageString(assignments, product);

				if(string.IsNullOrWhiteSpace(usageString))
				{
                    return string.Empty;
				}
				else
				{
                    // Yields the price, a space, the usage string and a trailing space.
                    return string.Format("{0} {1} ", prefix, usageString);
                }
            }

            private string GetUsageString(List<IAssignment> Assignments, IProduct product)
            {
                var totalUsage = FepShape.GetTotalUsage(Assignments, product);
                // A null total means the product has no usage in these assignments; GetDetailText
                // then returns empty and the row shows as not in stock.
                if (totalUsage == null)
                {
                    return string.Empty;
                }
                return ProductBase.UsageToUnitString((double)totalUsage, product, false);
            }

            private bool ShowMenu(DashboardProductData data)
            {
                // Only add-ons can hide the menu; every non-add-on product always shows it.
                if(data.Product.IsAddon && IsAddonProductNotInUse(data.Product, data.Parent.Shape))
				{
                    return false;
				}

                return true;
            }

            private bool IsAddonProductNotInUse(IProduct product, IShape shape)
			{
                List<IAssignment> assignments = new List<IAssignment>();

                // Collects the assignments that the filter does not leave out, those that directly
                // contain the add-on. An empty result counts as not in use.
                FepShape.GetShapeAssignment(shape, assignments, true, product, a =>
                {
                    return product.IsAddon && !a.ContainsDirectly(product);
                });

                return assignments.Count == 0;
            }

        }

        /// <summary>
        /// The whole list structure; replacing it or folding a room changes every position after
        /// the change.
        /// </summary>
        public List<DashboardLayerData> Data { get; set; }

        public override int ItemCount
        {
            get
            {
                // Zero when Data is null, so GetItem, which does not check for null, is not
                // reached through the RecyclerView.
                return GetItemCount();
            }
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            
            if(item is DashboardLayerData)
            {
                var data = item as DashboardLayerData;

                var layerHolder = holder as LayerHolder;

                // The holder type is checked too, so an item whose type does not match the holder
                // is left unbound.
                if(layerHolder != null)
				{
                    layerHolder.SetData(data.Layer);
				}
            }
            else if(item is DashboardRoomData)
            {
                var data = item as DashboardRoomData;

                var roomHolder = holder as RoomHolder;

                if(roomHolder != null)
                {
                    roomHolder.SetData(data);
                }
            }
            else if(item is DashboardProductData)
			{
                var data = item as DashboardProductData;

                var productHolder = holder as ProductHolder;

                if(productHolder != null)
				{
                    productHolder.SetData(data);
				}
			}
        }

		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder = null;

            // A viewType outside the three enum values leaves the holder null.
            switch(viewType)
			{
                case (int)Type.Floor:
                    {
                        viewHolder = LayerHolder.Create(parent);
                        break;
                    }
                case (int)Type.Room:
                    {
                        var holder = RoomHolder.Create(parent);

                        // Click handlers are attached once per holder here, not on each bind, so
                        // they are not added again when the holder is reused.
                        holder.ItemView.Click += (s, e) =>
                        {
                            FoldRoom(holder);
                        };

                        holder.Menu.Click += (s, e) =>
                        {
                            // The position is read at click time because this holder may now show
                            // a different row than the one it was created for.
                            var roomData = GetItem(holder.BindingAdapterPosition) as DashboardRoomData;
                            if(roomData != null)
							{
                                var args = new DashboardEventArgs<DashboardRoomData>()
                                {
                                    Position = holder.BindingAdapterPosition,
                                    Data = roomData,
                                    View = holder.Menu
                                };

                                RoomMenuClicked?.Invoke(holder.Menu, args);
                            }
                        };

                        viewHolder = holder;
                        break;
                    }
                case (int)Type.Product:
                    {
                        var holder = ProductHolder.Create(parent);

                        holder.Menu.Click += (s, e) =>
                        {
                            var productData = GetItem(holder.BindingAdapterPosition) as DashboardProductData;

                            if(productData != null)
							{
                                var args = new DashboardEventArgs<DashboardProductData>()
                                {
                                    Position = holder.BindingAdapterPosition,
                                    Data = productData,
                                    View = holder.Menu
                                };

                                ProductMenuClicked?.Invoke(holder.Menu, args);
                            }
                        };

                        viewHolder = holder;
                        break;
                    }
			}

			return viewHolder;
		}

		/// <summary>
		/// Anything that is neither a layer nor a room, including null, is treated as a product
		/// row.
		/// </summary>
		public override int GetItemViewType(int position)
		{
            var item = GetItem(position);

            if(item as DashboardLayerData != null)
			{
                return (int)Type.Floor;
			}
            else if(item as DashboardRoomData != null)
			{
                return (int)Type.Room;
			}
			else
			{
                return (int)Type.Product;
			}
        }

        private void FoldRoom(RoomHolder holder)
        {
            var position = holder.BindingAdapterPosition;
            var data = GetItem(position) as DashboardRoomData;
            // The flag flips before notifying, so Count already reflects the new state when the
            // RecyclerView asks for the item count.
            data.IsFold = !data.IsFold;

            if(data.IsFold)
			{
                holder.Arrow.Animate().Rotation(0).SetDuration(200).Start();

                // The product rows sit right after the room row, so a room at position 4 with 3
                // children removes or inserts positions 5 to 7.
                NotifyItemRangeRemoved(position + 1, data.Children.Count);
            }
			else
			{
                holder.Arrow.Animate().Rotation(90).SetDuration(200).Start();

                NotifyItemRangeInserted(position + 1, data.Children.Count);
            }

            // The event fires after the RecyclerView has been notified.
            FoldItem?.Invoke(this, position);
        }

        private int GetItemCount()
		{
            if(Data == null)
			{
                return 0;
			}

            return Data.Sum(layer => layer.Count);
        }

        /// <summary>
        /// Example: a layer has room A unfolded with 2 children (Count 3) and room B folded (Count
        /// 1), so the layer Count is 5. For position 3, counter becomes 1 after the header, and 3
        /// &lt; 3 + 1, so the result is A.Children[3 - 1 - 1] = A.Children[1]. For position 4,
        /// counter moves past A to 4, and 4 == counter, so the result is B.
        /// </summary>
        private object GetItem(int position)
        {
            int counter = 0;

            foreach(var layerData in Data)
            {
                if(position < layerData.Count + counter)
                {
                    if(position == counter)
                    {
                        return layerData;
                    }

                    counter += 1;

                    foreach(var room in layerData.Rooms)
                    {
                        if(position < room.Count + counter)
                        {
                            // The room row itself is at counter, so its first child is at counter
                            // + 1; that offset is why 1 is subtracted.
                            return (counter == position) ? room : room.Children[position - counter - 1];
                        }
                        
                        
                        counter += room.Count;
                    }
                }

                // Reached only when the position is beyond this layer, because any position inside
                // the layer returns above.
                counter += layerData.Count;
            }

            // Positions past the last row give null.
            return null;
        }
    }

	/// <summary>
	/// Sent with the clicked menu button as both sender and View.
	/// </summary>
	public class DashboardEventArgs<T> : EventArgs
	{
        public View View { get; set; }

        public T Data { get; set; }

        public int Position { get; set; }
    }
}
