/*
 * Holds the layout, drawing and hit-test state for showing a roll estimate result. A Coordinate
 * converts between logical units and device pixels. Resize sets the device area and the logical
 * area derived from it. ArrangeRollInView lays the rolls out with Rect2d.LayoutRects and caches
 * one device-space translation matrix per roll, plus the total content size. RollContentSize and
 * GetRollMatrix trigger that arrangement lazily. Hit tests undo a roll's matrix and the coordinate
 * scaling to reach the roll's logical space, then check the roll, a roll cut, a cut's right edge
 * or a layout cut. The summary methods build bold labels and regular values into attributed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.ValvoLio;
using Gartatec.Production;

namespace Gartatec.Fep.Views
{
    public class RollContext
    {
        protected Context _context;

        /// <summary>
        /// Starts at scale 1.2 with a zero offset. Every layout and hit-test conversion between
        /// logical units and device pixels goes through it.
        /// </summary>
        protected Coordinate _coord;
        /// <summary>
        /// Derived from the device area in Resize using the scale at that moment. Its width is the
        /// wrap width for the roll layout.
        /// </summary>
        protected Rect2d _logicalViewArea;
        protected Rect2d _deviceViewArea;
        /// <summary>
        /// Null means the arrangement is stale. ArrangeRollInView sets it and ClearArrangeCache
        /// clears it.
        /// </summary>
        protected Size2d? _contentSize;
        /// <summary>
        /// Height of the bold font plus 10 pixels of padding. The layout reserves two of these per
        /// roll for text.
        /// </summary>
        protected float _textHeight;

        /// <summary>
        /// Translation matrix for each roll, in device pixels, keyed by the roll instance. An empty
        /// cache is the signal to rearrange.
        /// </summary>
        protected Dictionary<IRoll, Matrix> _matrixsCache = new Dictionary<IRoll, Matrix>();

        /// <summary>
        /// Gap in device pixels. The layout converts it to logical units before use.
        /// </summary>
        protected Size2d _szSpace = new Size2d(5, 5);

        protected List<ILayoutCut> _selectionList = new List<ILayoutCut>();
        protected HashSet<ILayoutCut> _selectionSet = new HashSet<ILayoutCut>();

        protected List<ILayoutCut> _highLightedList = new List<ILayoutCut>();
        protected HashSet<ILayoutCut> _highLightedSet = new HashSet<ILayoutCut>();

        /// <summary>
        /// Three spaces placed after each label and value pair in the summaries.
        /// </summary>
        readonly string _seperator = "   ";
        readonly float _initScale = 1.2f;
        /// <summary>
        /// Base text size in sp. Printing uses 6 less.
        /// </summary>
        const float _normalTextSize = 16;

        public RollContext(Context context)
        {
            // IsPrinting must be set before InitPaints, because GetFontSize reads it. Changing it
            // later does not resize the paints already created here.
            IsPrinting = false;
            _context = context;
            InitPaints();
            InitCoordinate();
            //TextHeight + padding
            _textHeight = (float)BoldFontPaint.GetTextHeight() + 10;
        }

        void InitPaints()
        {
            DefaultPaint = new Paint
            {
                AntiAlias = true
            };
            DefaultFontPaint = new Paint
            {
                TextSize = GetFontSize(),
                AntiAlias = true
            };
            BoldFontPaint = new Paint
            {
                TextSize = GetFontSize(),
                AntiAlias = true
            };
            // DefaultFontPaint and BoldFontPaint share a size and differ only in this typeface.
            BoldFontPaint.SetTypeface(Drawing.DrawerManager.GetBoldTypeface());
        }

        float GetFontSize()
        {
            // For example, 10 sp when printing and 16 sp otherwise, converted to pixels for the
            // device density.
            float textSize = IsPrinting ? _normalTextSize - 6 : _normalTextSize;
            return DeviceUtil.Sp2Px(_context, textSize);
        }

        void InitCoordinate()
        {
           _coord = new Coordinate
            {
                Scale = _initScale,
                Offset = new Point2d(0, 0),
            };
        }

        public bool IsPrinting { get; set; }

        public Paint BoldFontPaint { get; private set; }
        public Paint DefaultFontPaint { get; private set; }
        public Paint DefaultPaint { get; private set; }
        public float TextHeight { get { return _textHeight; } }        
        public IRollEstimateResult RollResult { get; set; }
        public Coordinate Coord { get { return _coord; } }
        public Size2d Space { get { return _szSpace; } }
        public Rect2d DeviceViewArea { get { return _deviceViewArea; } }

        public Size2d RollContentSize
        {
            get
            {
                // If there is no RollResult, the arrangement returns early and leaves the size
                // null, so the check below returns an empty size instead of reading it.
                if (!_contentSize.HasValue)
                    ArrangeRollInView();
                if (RollResult == null)
                {
                    return new Size2d();
                }
                return _contentSize.Value;
            }
        }

        public Size2d DeviceContentSize
        {
            get { return Coord.LogicalToDevice(RollContentSize); }
        }

        public void Resize(Size2d size)
        {
            // The logical area is computed with the current Coord scale. Clearing the cache makes
            // the next read re-lay the rolls for the new width.
            _deviceViewArea = new Rect2d(size);
            _logicalViewArea = _coord.DeviceToLogical(_deviceViewArea);
            ClearArrangeCache();
        }

        public Matrix GetRollMatrix(IRoll roll)
        {
            // Arranges lazily. Without a RollResult the cache stays empty, so every call retries.
            // For a roll that is not in the result, TryGetValue leaves the matrix null.
            if (_matrixsCache.Count == 0)
                ArrangeRollInView();
            Matrix matrix;
            _matrixsCache.TryGetValue(roll, out matrix);
            return matrix;
        }

        public void ClearArrangeCache()
        {
            _matrixsCache.Clear();
            _contentSize = null;
            // Listeners learn that the matrices and content size must be read again.
            OnCutViewInfoChanged();
        }

        public event EventHandler<EventArgs> CutViewInfoChanged;

        protected void OnCutViewInfoChanged()
        {
            CutViewInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        public ICut HighLightedCut { get; set; }

        public void ArrangeRollInView()
        {
            _matrixsCache.Clear();
            if (RollResult == null)
                return;
            
            var rects = new List<Rect2d>();
            foreach (var roll in RollResult.Rolls)
            {
                // Each roll's rectangle spans 0 to its width and 0 to its height in logical units.
                // The rectangles are added in roll order, so index i of the offsets matches
                // Rolls[i].
                rects.Add(new Rect2d(0, roll.Height, roll.Width, 0));
            }

            var space = Coord.DeviceToLogical(_szSpace);
            var textHeight = Coord.DeviceToLogical(_textHeight);
            var rollOffsets = new List<Vector2d>();
            // Between items: one gap horizontally, and vertically room for two text lines plus
            // three gaps.
            var itemSpace = new Size2d(space.Width, textHeight * 2 + space.Height * 3);
            Rect2d.LayoutRects(rects, _logicalViewArea.Width, _logicalViewArea.Width / 6, 
                itemSpace, rollOffsets, out var rect);

            // Shifts each roll by one gap horizontally and past the reserved text-and-gap band
            // vertically, the same band that itemSpace reserves.
            var topOffset = new Vector2d(space.Width, -(space.Height * 3 + textHeight * 2));
            for (int i = 0; i < rollOffsets.Count; i++)
            {
                var point = Coord.LogicalToDevice(rollOffsets[i] + topOffset);

                var matrix = new Matrix();
                // Row-major 3x3 values for a pure translation by the roll's device position, with
                // no scaling.
                matrix.SetValues(new float[] { 1, 0, (float)point.X, 0, 1, (float)point.Y, 0, 0, 1 });
                _matrixsCache[RollResult.Rolls[i]] = matrix;
            }
            // Grows the laid-out bounds by one gap horizontally and by four gaps plus one text
            // height vertically. The result becomes the content size.
            rect.Inflate(space.Width, space.Height * 4 + textHeight);
            _contentSize = rect.Size;
        }

        /// <summary>
        /// RollResult must be set, since it is dereferenced directly. Each item is a bold label
        /// followed by a regular value of the form " = value" and the separator; the last item has
        /// no separator.
        /// </summary>
        public AttributedStringBuilder GetResultSummaryAttributedString()
        {
            var builder = new AttributedStringBuilder();
            var text = RollResult.Product.FepID + " " + RollResult.RollProduct.PreWidth.LengthToString() + " "
                       + ProductBase.GetUnitSymbol(RollResult.Product.Unit) + _seperator;
            builder.Append(new AttributedString(text, BoldFontPaint));

            builder.Append(new AttributedString(_context.GetString(Resource.String.total_linear_length), BoldFontPaint));
            var linearLengthText = " = " + RollResult.RollProduct.PreWidth.LengthToString() + _context.GetString(Resource.String.multiply_sign) +
                        RollResult.UsedLinearLength.LengthToString() + _seperator;
            builder.Append(new AttributedString(linearLengthText, DefaultFontPaint));

            builder.Append(new AttributedString(_context.GetString(Resource.String.roll_numbers), BoldFontPaint));
            var rollCountText = $" = {RollResult.Rolls.Count}{_seperator}";
            builder.Append(new AttributedString(rollCountText, DefaultFontPaint));

            builder.Append(new AttributedString(_context.GetString(Resource.String.quantity), BoldFontPaint));
            var quantityText = " = " + RollResult.UsageString + _seperator;
            builder.Append(new AttributedString(quantityText, DefaultFontPaint));

            builder.Append(new AttributedString(_context.GetString(Resource.String.waste), BoldFontPaint));
            var wasteText = " = " + RollResult.WasteRatioString + _seperator;
            builder.Append(new AttributedString(wasteText, DefaultFontPaint));

            builder.Append(new AttributedString(_context.GetString(Resource.String.covered_area), BoldFontPaint));
            var coveredAreaText = " = " + RollResult.OriginalQtyString;
            builder.Append(new AttributedString(coveredAreaText, DefaultFontPaint));

            return builder;
        }

        public AttributedStringBuilder GetRollSummary(IRoll roll)
        {
            var builder = new AttributedStringBuilder();

            // The roll number is the roll's 1-based position in Rolls, so the third roll shows 3.
            // A roll not in the list shows 0.
            var text = string.Format("{0}{1}{2}", _context.GetString(Resource.String.roll_number),
                RollResult.Rolls.IndexOf(roll) + 1, _seperator);
            builder.Append(new AttributedString(text, BoldFontPaint));

            var usedLength = roll.GetUsedLinearLength(RollResult);
            builder.Append(new AttributedString(_context.GetString(Resource.String.used_length), BoldFontPaint));
            var usedLengthText = " = " + usedLength.LengthToString() + _seperator;
            builder.Append(new AttributedString(usedLengthText, DefaultFontPaint));

            builder.Append(new AttributedString(_context.GetString(Resource.String.roll_length), BoldFontPaint));
            var rollLengthText = " = " + roll.MarginedWidth.LengthToString() + _seperator;
            builder.Append(new AttributedString(rollLengthText, DefaultFontPaint));

            // With Both, both pattern values show the round-up note; with LengthOnly only the
            // length does.
            if (RollResult.RollProduct.HasPattern)
            {
                // The round-up note replaces the numeric pattern value in whichever fields the
                // roundup option covers.
                var roundUpText = " = " + _context.GetString(Resource.String.cut_sheet_round_up) + _seperator;
                builder.Append(new AttributedString(_context.GetString(Resource.String.pattern_match_width), BoldFontPaint));
                var patternMatchWidthText = " = " + RollResult.LayoutOptions.PatternMatchWidth.LengthToString() + _seperator;
                if (RollResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.Both)
                {
                    builder.Append(new AttributedString(roundUpText, DefaultFontPaint));
                }
                else
                {
                    builder.Append(new AttributedString(patternMatchWidthText, DefaultFontPaint));
                }

                builder.Append(new AttributedString(_context.GetString(Resource.String.pattern_match_length), BoldFontPaint));
                var patternMatchLengthText = " = " + RollResult.LayoutOptions.PatternMatchLength.LengthToString() + _seperator;
                if (RollResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.Both ||
                    RollResult.LayoutOptions.PatternMatchRoundup == RollPatternRoundUp.LengthOnly)
                {
                    builder.Append(new AttributedString(roundUpText, DefaultFontPaint));
                }
                else
                {
                    builder.Append(new AttributedString(patternMatchLengthText, DefaultFontPaint));
                }
            }

            builder.Append(new AttributedString(_context.GetString(Resource.String.cut_margin), BoldFontPaint));
            // With no margin, only the word for none is shown, with no value or separator.
            // Otherwise the margin value is followed by which sides it applies to. An option not
            // matched by the switch adds no side text.
            if(RollResult.LayoutOptions.MarginOption == RollEstMargin.None)
            {
                builder.Append(new AttributedString(" " + _context.GetString(Resource.String.none), DefaultFontPaint));
            }
            else
            {
                var cutMarginText = " = " + RollResult.LayoutOptions.CutMargin.LengthToString() + _seperator;

                builder.Append(new AttributedString(cutMarginText, DefaultFontPaint));
                switch (RollResult.LayoutOptions.MarginOption)
                {
                    case RollEstMargin.WidthMargin:
                        builder.Append(new AttributedString(_context.GetString(Resource.String.width_only), DefaultFontPaint));
                        break;
                    case RollEstMargin.LengthMargin:
                        builder.Append(new AttributedString(_context.GetString(Resource.String.length_only), DefaultFontPaint));
                        break;
                    case RollEstMargin.BothMargin:
                        builder.Append(new AttributedString(_context.GetString(Resource.String.length_and_width), DefaultFontPaint));
                        break;
                }
            }

            return builder;
        }

        public AttributedStringBuilder GetRollCutSummary(IRollCut rollCut)
        {
            var builder = new AttributedStringBuilder();

            // The cut label and its length, all in bold.
            var text = CutLabeling.GetRollCutLabel(rollCut) + " " + rollCut.RollCutLength.LengthToString();
            builder.Append(new AttributedString(text, BoldFontPaint));

            return builder;
        }

        public IRoll HitTestRoll(Point2d point)
        {
            if (RollResult == null)
                return null;
            // Returns the first roll, in list order, whose rectangle contains the point.
            foreach (var roll in RollResult.Rolls)
            {
                if (HitTestRoll(roll, point))
                    return roll;
            }
            return null;
        }

        public bool HitTestRoll(IRoll roll, Point2d point)
        {
            var logicalPoint = GetLogicalPoint(point, roll);

            var rect = new Rect2d(0, roll.Height, roll.Width, 0);

            // A Contains result of zero counts as a hit here, whereas HitTestLayoutCut requires a
            // positive result.
            return rect.Contains(logicalPoint) >= 0;
        }

        public ILayoutCut HitTestLayoutCut(Point2d point)
        {
            // Narrows down step by step: the roll under the point, then the roll cut, then the
            // first layout cut in list order whose geometry contains the point.
            var rollCut = HitTestRollCut(point);
            if (rollCut == null)
                return null;
            var logicalPoint = GetLogicalPoint(point, rollCut.Roll);
            for (int i = 0; i < rollCut.LayoutCuts.Count; i++)
            {
                var layoutCut = rollCut.LayoutCuts[i];
                if (layoutCut.GeoInfo.Contains(logicalPoint) > 0)
                    return layoutCut;
            }

            return null;
        }

        public IRollCut HitTestRollCut(Point2d point)
        {
            var roll = HitTestRoll(point);
            if (roll == null)
                return null;
            foreach (var rollCut in roll.RollCuts)
            {
                if (HitTestRollCut(rollCut, point))
                    return rollCut;
            }
            return null;
        }

        public bool HitTestRollCut(IRollCut rollCut, Point2d point)
        {
            var logicalPoint = GetLogicalPoint(point, rollCut.Roll);
            // Tests against the cut's bounding rectangle in the roll's logical space.
            return rollCut.BoundingRect.Contains(logicalPoint) >= 0;
        }

        public IRollCut HitTestRollCutRightLine(Point2d point)
        {
            var roll = HitTestRoll(point);
            if (roll == null)
                return null;
            foreach (var rollCut in roll.RollCuts)
            {
                if (HitTestRollCutRightLine(rollCut, point))
                    return rollCut;
            }
            return null;
        }

        public bool HitTestRollCutRightLine(IRollCut rollCut, Point2d point)
        {
            // The grab width is 16 device pixels converted to logical units, so it stays the same
            // on screen at any scale.
            var space = Coord.DeviceToLogical(16);
            var rect = rollCut.BoundingRect;
            // Collapses the rectangle to a zero-width line at the cut's right edge and then widens
            // it, so only touches near that edge match.
            rect.SetLeftWidth(rect.Right, 0);
            rect.Inflate(space, 0);
            var logicalPoint = GetLogicalPoint(point, rollCut.Roll);
            return rect.Contains(logicalPoint) >= 0;
        }

        public Point2d GetLogicalPoint(Point2d point, IRoll roll)
        {
            // Without a roll the point is returned unchanged, still in device pixels.
            if (roll == null)
                return point;

            var devicematrix = GetRollMatrix(roll);
            var matrix = new Matrix();
            // Invert writes the inverse into the new matrix. The result moves the point so that it
            // is measured from the roll's device origin, and Coord then converts it to logical
            // units.
            devicematrix.Invert(matrix);

            var pts = new[] { (float)point.X, (float)point.Y };
            matrix.MapPoints(pts);

            return Coord.DeviceToLogical(new Point2d(pts[0], pts[1]));
        }
    }
}
