/*
 * Builds the single form section of the new quotation item dialog and binds each field to a
 * QuotationNewItemInfo. The product field launches a product picker and stores the returned
 * product. Floor, room and trade are combo lists, each added only when its flag on the data
 * context is set. Choosing a floor clears the room and reloads the room list from that floor, so
 * the room options always come from the current floor.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Validators;
using Gartatec.Fep.Model;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;
using IProductDatabase = Gartatec.Production.IProductDatabase;

namespace Gartatec.Fep.App
{
    public class QuotationNewItemLayout : DetailItemsLayout<QuotationNewItemInfo>
    {
        public List<ILayer> AllLayer { get; set; }

        /// <summary>
        /// Read on each access, so the picker launch and the result parsing use whichever product
        /// database is current at that moment.
        /// </summary>
        private IProductDatabase Database => AppContext.Default.ProductDatabaseManager.CurrentProductDatabase;

        public QuotationNewItemLayout(Context context) : base(context)
        {
        }

        public QuotationNewItemLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public QuotationNewItemLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public QuotationNewItemLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public QuotationNewItemLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var formSection = new DetailSection(this);
            sections.Add(formSection);

            var productDetailItem = new ActionItem<QuotationNewItemInfo, string>(this)
            {
                Title = GetString(Resource.String.product),
                Getter = w => w.Product?.GetProductTitle(),
                Action = i =>
                {
                    // The current database is passed to the picker and is read again below to
                    // decode the returned product.
                    var intent = PickProductActivity.CreateIntent(Context, typeof(PickWorkSheetProductActivity), Database);
                    i.StartActivityForResult(intent);
                },
                OnActivityResultAction = (i, code, result, data) =>
                {
                    // A cancelled pick leaves the earlier product unchanged.
                    if (result == (int)Android.App.Result.Ok)
                    {
                        IProduct product = PickProductActivity.GetProductFromData(Database, data);
                        DataContext.Product = product;
                        i.RefreshItem();
                    }
                },
                Converter = new ValueConverter<string>()
            };
            // The product is required, and its item is added to the section regardless of the
            // flags.
            productDetailItem.AddValidator(new RequiredValidator(Context));

            formSection.AddItem(productDetailItem);
            //roomItem 需要在layerItem中获取，所以要这样写
            var roomItem = new ComboItem<QuotationNewItemInfo, ITopLevelShape>(this)
            {
                Title = GetString(Resource.String.room),
                Clickable = false,
                Data = GetAllRoom(),
                Converter = new TopLevelConverter(),
                OnEmptyList = () =>
                    {
                        //数据为空时，
                        if (DataContext.Floor == null)
                        {
                            // With no floor chosen, GetAllRoom returns an empty list. Otherwise
                            // the chosen floor simply has no rooms.
                            ToastUtils.ShowShort(Resource.String.warning_floor_should_be_selected_first);
                        }
                        else
                        {
                            ToastUtils.ShowShort(Resource.String.warning_not_room_exists);
                        }
                        return true;
                    },
                Formatter = TopLevelFormatter,
                Getter = r => r.Shape,
                Setter = (r,s) => r.Shape = s
            };
            var layerItem = new ComboItem<QuotationNewItemInfo, ILayer>(this)
            {
                Title = GetString(Resource.String.floor),
                Clickable = false,
                Data = AllLayer,
                Converter = new LayerConverter(),
                Formatter = FloorFormater,
                Getter =r => r.Floor,
                Setter = (r, s) =>
                {
                    r.Floor = s;
                    // The old room may not belong to the new floor, so it is cleared before the
                    // room list is rebuilt from that floor.
                    DataContext.Shape = null;
                    roomItem.Data = GetAllRoom();
                },
                AffectedItems = new List<BaseDetailItem>() { roomItem }

            };
            // The floor is required, while the room item gets no validator.
            layerItem.AddValidator(new RequiredValidator(Context));

            var tradeTypeDetailItem=new ComboItem<QuotationNewItemInfo, TradeType>(this) 
            {
                Title = GetString(Resource.String.trade),
                Clickable = false,
                Data = Enum.GetValues(typeof(TradeType)).Cast<TradeType>().Where(t => t >= 0).ToList(),
                Converter = new TradeConverter(),
                Formatter = r => r.ToString(),
                Property = nameof(QuotationNewItemInfo.Trade)
            };
            tradeTypeDetailItem.AddValidator(new RequiredValidator(Context));

            // The floor, room and trade items are added in that order, and only when the dialog
            // set their flags.
            if (DataContext.IsByFloor)
            {
               formSection.AddItem(layerItem);
            }
            if (DataContext.IsByRoom)
            {
                formSection.AddItem(roomItem);
            }
            if (DataContext.IsByTrade)
            {
                formSection.AddItem(tradeTypeDetailItem);
            }


            return sections;
        }

        /// <summary>
        /// Appends a count when the floor repeats. For example, "L2" with Duplication 3 gives
        /// "L2(x3)", while Duplication 0 or 1 gives just "L2".
        /// </summary>
        private string FloorFormater(ILayer layer)
        {
            if (layer == null) return string.Empty;
            if (layer.Duplication <= 1)
            {
                return layer.Name;
            }
            return $"{layer.Name}(x{layer.Duplication})";
        }

        /// <summary>
        /// Same scheme as FloorFormater but using the label, so "Kitchen" with Duplication 2 gives
        /// "Kitchen(x2)".
        /// </summary>
        private string TopLevelFormatter(ITopLevelShape shape)
        {
            if (shape == null) return string.Empty;
            if (shape.Duplication > 1)
            {
                return $"{shape.Label}(x{shape.Duplication})";
            }
            else
            {
                return shape.Label;
            }
        }

        /// <summary>
        /// Returns an empty list when no floor is chosen. Otherwise it returns the floor's
        /// top-level shapes with repeats removed by Distinct, using the shapes' own equality.
        /// </summary>
        private List<ITopLevelShape> GetAllRoom()
        {
            ILayer floor = DataContext.Floor;
            if (floor == null) return new List<ITopLevelShape>();
            return floor.TopLevel3DShapes.Distinct().ToList();
        }

    }
}
