/*
 * Builds a one-section detail form for AddDiagramPhotoData with three rows: a photo row showing
 * how many photos there are, a description text field, and a combo that shows the target shape
 * using the shape list passed to the constructor. Clicking the photo row is forwarded to
 * OnAddPhotoClickAction. The photo row is a private MultiImageItem with a count label and a delete
 * icon that empties the photo list. The combo displays shapes through TargetShapeFormatter and a
 * converter that works in one direction only.
 */
namespace Gartatec.Fep.App.DetailItems
{
    using System;
    using System.Collections.Generic;

    using Gartatec.Droid.DetailItems;
    using Gartatec.Droid.Utils;
    using Gartatec.Fep.Model;
    using Gartatec.Utilities;

    public class AddDiagramPhotoLayout : DetailItemsLayout<AddDiagramPhotoData>
    {
        /// <summary>
        /// Called with the clicked photo item; when it is null the click does nothing, because it
        /// is invoked with ?.Invoke.
        /// </summary>
        public Action<BaseDetailItem> OnAddPhotoClickAction;

        /// <summary>
        /// Holds the caller's list reference as passed, and that same reference becomes the combo's
        /// Data.
        /// </summary>
        private readonly List<IPhotoShape> _allShapes;

        public AddDiagramPhotoLayout(Android.Content.Context context, List<IPhotoShape> shapes) : base(context)
        {
            this._allShapes = shapes;
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var section = new DetailSection(this);
            sections.Add(section);

            // The lambda reads OnAddPhotoClickAction at click time, so the action can be assigned
            // after the sections are built.
            section.AddItem(new MultiImageItem<AddDiagramPhotoData>(this) { Title = GetString(Resource.String.AddDorpPhotoLayout_tvImage_title), Getter = (m) => m.Photos, Action = (i) => this.OnAddPhotoClickAction?.Invoke(i) });

            section.AddItem(new EditTextItem<AddDiagramPhotoData>(this) { Title = GetString(Resource.String.AddDorpPhotoLayout_etDescription_title), Property = nameof(AddDiagramPhotoData.Description) });

            // Marked not clickable, and uses the same formatter for the shown value and the list
            // entries, so both render a shape identically.
            section.AddItem(new ComboItem<AddDiagramPhotoData, IPhotoShape>(this)
            {
                Clickable = false,
                Data = this._allShapes,
                Title = GetString(Resource.String.AddDorpPhotoLayout_cmbTargetShape_title),
                Property = nameof(AddDiagramPhotoData.TargetShape),
                Formatter = this.TargetShapeFormatter,
                ListFormatter = this.TargetShapeFormatter,
                Converter = new PhotoShapeConverter()
            });

            return sections;
        }

        /// <summary>
        /// A null shape gives an empty string. An ILabelShape gives ShapeHelper's label, or the
        /// unknown text when that label is null. Any other shape gives the unknown text.
        /// </summary>
        private string TargetShapeFormatter(IPhotoShape shape)
        {
            if (shape == null)
            {
                return string.Empty;
            }

            // 对于标签图形，显示标签或序号
            if (shape is ILabelShape labelShape)
            {
                return ShapeHelper.GetShapeLabel(labelShape, this.Context) ?? GetString(Resource.String.AddDorpPhotoLayout_TargetShape_Unknown);
            }

            // 其他类型的图形，显示未知或默认描述
            return GetString(Resource.String.AddDorpPhotoLayout_TargetShape_Unknown);
        }

        /// <summary>
        /// Convert uses ToString and gives empty text for null; ConvertBack always reports failure
        /// with a null shape, so text is never turned back into a shape.
        /// </summary>
        private class PhotoShapeConverter : ValueConverter<IPhotoShape, string>
        {
            public override string Convert(IPhotoShape value)
            {
                return value?.ToString() ?? string.Empty;
            }

            public override Tuple<bool, IPhotoShape> ConvertBack(string value)
            {
                // This is a one way conversion
                return Tuple.Create(false, (IPhotoShape)null);
            }
        }

        /// <summary>
        /// A row whose value is the list of photo strings, shown as a count label with a delete
        /// icon beside it.
        /// </summary>
        private class MultiImageItem<TDataContextType> : CommonDetailItem<TDataContextType, IList<string>, IList<string>>
        {
            public Action<MultiImageItem<TDataContextType>> Action { get; set; }

            public MultiImageItem(IDetailItemHost<TDataContextType> host) : base(host)
            {
                this.Converter = new ValueConverter<IList<string>>();
                // A null list counts as 0, so for example three photos pass 3 into the format
                // string.
                this.Formatter = (i) => Context.GetString(Resource.String.DoorCondition_Image_Title, i?.Count ?? 0);
            }

            /// <summary>
            /// After the base widgets, adds a single-line label capped at 150 dip that ends with an
            /// ellipsis when it is too long, then the delete icon, both with the same left margin.
            /// </summary>
            protected override void OnInitWidgetView(Android.Views.ViewGroup widgetLayout)
            {
                base.OnInitWidgetView(widgetLayout);

                var textLayout = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                textLayout.SetMargins(this.WidgetMargin, 0, 0, 0);
                var tvImageInfomation = new Android.Widget.TextView(Context) { Ellipsize = Android.Text.TextUtils.TruncateAt.End };
                tvImageInfomation.SetMaxLines(1);
                tvImageInfomation.SetMaxWidth(Gartatec.Droid.Utils.DeviceUtil.Dip2Px(Context, 150));
                tvImageInfomation.LayoutParameters = textLayout;
                widgetLayout.AddView(tvImageInfomation);

                var bdLayout = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                bdLayout.SetMargins(this.WidgetMargin, 0, 0, 0);
                var imageDelete = new Android.Widget.ImageView(Context);
                imageDelete.SetImageResource(Gartatec.Fep.App.Resource.Drawable.detail_image_delete);
                // Empties the list returned by GetValue in place, then refreshes so the label
                // shows the new count.
                imageDelete.Click += (s, e) =>
                {
                    this.GetValue().Clear();
                    this.RefreshItem();
                };
                imageDelete.LayoutParameters = bdLayout;
                widgetLayout.AddView(imageDelete);
            }

            /// <summary>
            /// After the base refresh, writes the formatted description into the widget TextView so
            /// the count stays current.
            /// </summary>
            public override void RefreshItem()
            {
                base.RefreshItem();
                this.GetWidgetView<Android.Widget.TextView>().Text = this.GetDescription();
            }

            /// <summary>
            /// Replaces the default click handling with the Action callback, passing this item.
            /// </summary>
            public override void OnItemClicked(Android.Views.View view)
            {
                this.Action?.Invoke(this);
            }
        }
    }
}
