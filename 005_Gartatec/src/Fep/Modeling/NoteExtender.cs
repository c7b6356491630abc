/*
 * Gives note shapes their hit testing and bounds, where a note is a multi-line label at
 * LabelPosition with an optional arrow from ArrowPosition. Contains and GetBounds both call
 * GetTextBound, which measures the label with a TextPaint sized from the note's font, converts
 * that size to logical units and places the box with GetTextLocation. Measuring goes through the
 * label row by row: special rows expand into product legend lines built from the estimate area or
 * assignments that GetEstimateAndAssignment finds for the note, and every other row is measured as
 * plain text.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FepModel = Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Modeling
{
    public class NoteExtender : ShapeExtender
    {
        /// <summary>
        /// A row equal to All_PRODUCT_USAGE_KEY becomes one legend line with usage for every
        /// product, and a row equal to All_PRODUCT_KEY becomes one legend line without usage for
        /// every product.
        /// </summary>
        public const string All_PRODUCT_USAGE_KEY = "#*@";
        public const string All_PRODUCT_KEY = "#*#";
        /// <summary>
        /// These match one product by FepID: "#A12@" captures A12 with usage, and "#A12#" captures
        /// A12 without usage. The two all-product keys would also match, but they are tested first,
        /// so they never reach the regex branches.
        /// </summary>
        public const string PRODUCT_WITH_USAGE_REGEX = @"^#(.+)@$";
        public const string PRODUCT_NO_USAGE_REGEX = @"^#(.+)#$";

        public NoteExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        /// <summary>
        /// The point is in logical units, but tolerence is in device pixels: it is converted before
        /// inflating the text box and passed unchanged to the arrow line test. The shape is
        /// expected to be an INote.
        /// </summary>
        public override bool Contains(Model.IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            Model.INote note = shape as Model.INote;

            Point2d arrow = note.ArrowPosition;
            Point2d labelPosition = note.LabelPosition;

            double logicalTolerence = coordinate.DeviceToLogical(tolerence);
            Rect2d textBound = GetTextBound(note, coordinate);
            textBound.Inflate(logicalTolerence, logicalTolerence);

            if (note.IsArrowVisible)
            {
                // With the arrow shown, a hit on either the arrow segment or the inflated text box
                // counts; any Rect2d.Contains result that is not negative is treated as a hit.
                return LineUtil.Contains(arrow, labelPosition, coordinate, point, tolerence) || !(textBound.Contains(point) < 0);
            }
            else
            {
                return !(textBound.Contains(point) < 0);
            }

        }

        /// <summary>
        /// Bounds are the text box united with the rectangle spanned by the arrow and label points
        /// when the arrow is shown.
        /// </summary>
        public override Rect2d GetBounds(Model.IShape shape, Coordinate coordinate)
        {
            Model.INote note = shape as Model.INote;

            Rect2d rect;
            if (note.IsArrowVisible)
            {
                rect = new Rect2d(note.ArrowPosition, note.LabelPosition);
            }
            else
            {
                rect = new Rect2d(0, 0, 0, 0);
            }
            var textBoundLogic = GetTextBound(note, coordinate);
            return RectHelper.Union(rect, textBoundLogic);
        }

        /// <summary>
        /// The returned box has its first corner at the text location and runs Width along X and
        /// Height toward smaller Y. The TextPaint is disposed when the using block ends.
        /// </summary>
        private Rect2d GetTextBound(Model.INote note, Coordinate coordinate)
        {
            using (var paint = new Android.Text.TextPaint())
            {
                paint.AntiAlias = true;
                paint.TextAlign = Paint.Align.Left;
                // Font size is computed with the coordinate, so the measured device size, and with
                // it the logical box, is tied to the current coordinate.
                paint.TextSize = DrawScheme.GetFontSize((FontSizeOption)note.NoteFont.Size, coordinate);
                var noteSize = GetNoteCommentSize(note, paint);
                Size2d noteSizeLogic = coordinate.DeviceToLogical(noteSize);

                Point2d textLocationLogic = GetTextLocation(note, noteSizeLogic);
                return new Rect2d(textLocationLogic.X, textLocationLogic.Y, textLocationLogic.X + noteSizeLogic.Width, textLocationLogic.Y - noteSizeLogic.Height);
            }
        }

        /// <summary>
        /// Width is that of the widest row, and height is one text height per row. Product keys add
        /// one row for each product, so "#*#" with three products adds three heights. The two
        /// regexes are rebuilt on every call.
        /// </summary>
        public static Size2d GetNoteCommentSize(Model.INote note, Paint paint)
        {
            float width = 0;
            float height = 0;

            var productWithUsagePattern = new Regex(PRODUCT_WITH_USAGE_REGEX);
            var productNoUsagepattern = new Regex(PRODUCT_NO_USAGE_REGEX);

            var estimateAreaAndAssignment = GetEstimateAndAssignment(note);

            List<IProduct> products = estimateAreaAndAssignment.products ?? new List<IProduct>();
            // Assignments are null when the note sits on a layer, and estimateArea is null when it
            // does not; CalculateProductTextMaxWidth uses whichever one is set.
            List<FepModel.IAssignment> assignments = estimateAreaAndAssignment.fepAssignments;
            FepModel.IEstimateArea estimateArea = estimateAreaAndAssignment.estimateArea;

            // Trimming first means leading or trailing blank lines add no height. An empty label
            // still yields one empty row, which adds one text height.
            string[] lines = Regex.Split(note.Label.Trim(), "\\n");

            foreach (var rowItem in lines)
            {
                // Product rows rely on the products list; when the note's model is not an
                // IFepModel that list is empty.
                if (rowItem.Equals(All_PRODUCT_USAGE_KEY))
                {
                    foreach (var product in products)
                    {
                        CalculateLegendProductText(ref width, ref height, product, estimateArea, assignments, paint, true);
                    }
                }
                else if (rowItem.Equals(All_PRODUCT_KEY))
                {
                    foreach (var product in products)
                    {
                        CalculateLegendProductText(ref width, ref height, product, estimateArea, assignments, paint);
                    }
                }
                else if (productWithUsagePattern.IsMatch(rowItem))
                {
                    // An ID with no matching product, such as "#X9@" when there is no X9, falls
                    // back to plain text that includes the # and @.
                    var productID = productWithUsagePattern.Match(rowItem).Groups[1].ToString();
                    var product = products.FirstOrDefault(p => p.FepID.Equals(productID));
                    if (product != null)
                    {
                        CalculateLegendProductText(ref width, ref height, product, estimateArea, assignments, paint, true);
                    }
                    else
                    {
                        CalculateNormalText(ref width, ref height, paint, rowItem);
                    }
                }
                else if (productNoUsagepattern.IsMatch(rowItem))
                {
                    // Same lookup as the usage branch, but the legend is built without usage.
                    var productID = productNoUsagepattern.Match(rowItem).Groups[1].ToString();
                    var product = products.FirstOrDefault(p => p.FepID.Equals(productID));
                    if (product != null)
                    {
                        CalculateLegendProductText(ref width, ref height, product, estimateArea, assignments, paint);
                    }
                    else
                    {
                        CalculateNormalText(ref width, ref height, paint, rowItem);
                    }
                }
                else
                {
                    CalculateNormalText(ref width, ref height, paint, rowItem);
                }
            }
            return new Size2d(width, height);
        }

        private static float GetMaxWidth(float width1, float width2)
        {
            return width1 >= width2 ? width1 : width2;
        }

        /// <summary>
        /// A product legend row adds one text height, the same as a plain row.
        /// </summary>
        private static void CalculateLegendProductText(ref float width, ref float height, IProduct product
            , FepModel.IEstimateArea estimateArea
            , List<FepModel.IAssignment> assignments
            , Paint paint, bool isUsages = false)
        {
            width = CalculateProductTextMaxWidth(width, product, estimateArea, assignments, paint, isUsages);
            height += (float)paint.GetTextHeight();
        }

        /// <summary>
        /// The row width starts at one text size and then adds the measured width of two spaces
        /// plus the legend. For example, text size 20 and a measured legend of 100 give 120, which
        /// is kept only if it exceeds lastWidth.
        /// </summary>
        private static float CalculateProductTextMaxWidth(float lastWidth, IProduct product
            , FepModel.IEstimateArea estimateArea
            , List<FepModel.IAssignment> assignments
            , Paint paint, bool isUsages)
        {
            var currentWidth = paint.TextSize;

            string legend = "  ";
            if (isUsages)
            {
                // When the note is on a layer, usage comes from its estimate area; otherwise it
                // comes from the assignments collected from the note's parent.
                if (estimateArea != null)
                {
                    legend += Utilities.ProductUtils.GetProductLegendWithUsage(estimateArea, product);
                }
                else
                {
                    legend += Utilities.ProductUtils.GetProductLegendWithUsage(product, assignments);
                }
            }
            else
            {
                legend += Utilities.ProductUtils.GetProductLegend(product);
            }

            currentWidth += paint.MeasureText(legend);


            return GetMaxWidth(lastWidth, currentWidth);
        }

        private static void CalculateNormalText(ref float width, ref float height, Paint paint, string text)
        {
            width = GetMaxWidth(width, paint.GetTextWidth(text));
            height += (float)paint.GetTextHeight();
        }

        /// <summary>
        /// The text is centred horizontally on LabelPosition, and it is shifted by 1.5 heights in
        /// +Y when the arrow-to-label vector is in quadrant 0 or 1. Example: label (10,10), size
        /// 4x2, quadrant 0 gives (10,13), then (8,13).
        /// </summary>
        public static Point2d GetTextLocation(Model.INote note, Size2d size)
        {
            Point2d arrowPosition = note.ArrowPosition;
            Point2d labelPosition = note.LabelPosition;
            Vector2d arrowSocket = labelPosition - arrowPosition;

            Point2d textPosition = labelPosition;

            if (arrowSocket.Angle.Quadrant == 1 || arrowSocket.Angle.Quadrant == 0)
            {
                textPosition += new Vector2d(0, size.Height * 1.5d);
            }
            textPosition -= new Vector2d(size.Width / 2d, 0);
            return textPosition;
        }

        /// <summary>
        /// Finds the layer by searching every layer's Notes for this note instead of using Parent,
        /// and expects note.Model to be an IFepModel. When the model estimates by layer, that
        /// layer's area is returned; otherwise the first estimate area is returned.
        /// </summary>
        public static FepModel.IEstimateArea GetEstimateAreaOfNote(Model.INote note)
        {
            var fepModel = note.Model as FepModel.IFepModel;
            var noteLayer = fepModel.Layers.FirstOrDefault(layer => layer.Notes.Contains(note));

            FepModel.IEstimateArea estimateArea;
            if (fepModel.EstimationMode == FepModel.EstimateMode.ByLayer)
            {
                estimateArea = fepModel.GetEstimateArea(noteLayer);
            }
            else
            {
                estimateArea = fepModel.EstimateAreas.FirstOrDefault();
            }
            return estimateArea;
        }

        /// <summary>
        /// Returns three nulls when the model is not an IFepModel. A note on a layer gets that
        /// layer's estimate area, or the model's first one, together with its products and null
        /// assignments. Any other parent gets assignments collected from the shape, products
        /// derived from them, and a null estimate area.
        /// </summary>
        public static (List<IProduct> products, List<FepModel.IAssignment> fepAssignments, FepModel.IEstimateArea estimateArea) GetEstimateAndAssignment(Model.INote note)
        {
            FepModel.IFepModel fepModel = note.Model as FepModel.IFepModel;
            if (fepModel == null)
            {
                return (null, null, null);
            }
            List<IProduct> products = null;
            FepModel.IEstimateArea estimateArea = null;
            List<FepModel.IAssignment> fepAssignments = null;
            if (note.Parent is Model.ILayer layer)
            {
                if (fepModel.EstimationMode == FepModel.EstimateMode.ByLayer)
                {
                    estimateArea = fepModel.GetEstimateArea(layer);
                }
                else
                {
                    estimateArea = fepModel.EstimateAreas.FirstOrDefault();
                }

                // Tile patterns and multi-products are left out of legend products, and a missing
                // estimate area gives an empty list.
                products = estimateArea?.AssignedProducts.Where(p => !(p is ITilePattern || p is IMultiProduct)).ToList() ?? new List<IProduct>();
            }
            else
            {
                products = new List<IProduct>();
                fepAssignments = new List<FepModel.IAssignment>();

                if (note.Parent is Model.IFloor floor)
                {
                    // For a floor, assignments are gathered from the floor's parent rather than
                    // from the floor itself.
                    FepModel.FepShape.GetShapeAssignment(floor.Parent, fepAssignments);
                    FepModel.FepShape.GetAssignedProducts(fepAssignments, products, FepModel.AssignedProductsType.AssignmentList);
                }
                else
                {
                    FepModel.FepShape.GetShapeAssignment(note.Parent, fepAssignments);
                    FepModel.FepShape.GetAssignedProducts(fepAssignments, products, FepModel.AssignedProductsType.AssignmentList);
                }
            }

            return (products, fepAssignments, estimateArea);
        }
    }
}
