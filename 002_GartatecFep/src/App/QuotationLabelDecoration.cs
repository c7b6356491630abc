/*
 * Draws stacked grey header bands above RecyclerView rows of a quotation worksheet. The callback
 * gives each row's list of group titles. GetVisibleTitles compares that list with the previous
 * row's list to find how many leading titles are already shown, so only the rest are drawn.
 * GetItemOffsets reserves LabelHeight pixels of top space for each remaining title. OnDraw fills
 * that space with each title, its amount and its tax amount.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.App
{
    using System.Collections.Generic;

    public class QuotationLabelDecoration : RecyclerView.ItemDecoration
    {
        private readonly Context _context;

        private readonly IDecorationCallback _callback;

        private readonly Paint _textPaint;

        private readonly Paint _backgroundPaint = new Paint();

        private float TextHeight
        {
            get
            {
                return (float)_textPaint.GetTextHeight();
            }
        }

        public int LabelHeight { get; set; }

        private int TextPadding { get; set; }

        public int TextSize { get; set; }

        public QuotationLabelDecoration(Context context, IDecorationCallback callback)
        {
            _context = context.ApplicationContext;
            _callback = callback;
            TextSize = context.Resources.GetDimensionPixelSize(Resource.Dimension.font_size_normal_6);
            LabelHeight = context.Resources.GetDimensionPixelSize(Resource.Dimension.decor_height);
            // CreateTextPaint reads TextSize, so the size must be set before this call; setting
            // TextSize later does not resize the existing paint.
            _textPaint = CreateTextPaint();
            TextPadding = DeviceUtil.Dip2Px(_context, 10f);
        }

        public override void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            int position = parent.GetChildAdapterPosition(view);

            var (num, visibleTitles) = GetVisibleTitles(position);

            int originCount = visibleTitles?.Count ?? 0;

            // Titles shared with the row above are not drawn again, so they get no space. For
            // example, LabelHeight 40 with three titles of which the first is shared gives 40 * 2
            // = 80 px of extra top space.
            originCount -= num;

            if (originCount < 0)
                originCount = 0;

            outRect.Top += LabelHeight * originCount;
        }

        /// <summary>
        /// Returns the index to start drawing from, plus the row's titles. The index is one past
        /// the last i where FullTitle equals the previous row's title at the same i. So [A,B,C]
        /// after [A,B,D] gives 2 and only C is drawn. A null list gives (0, null), and a missing
        /// previous list gives 0.
        /// </summary>
        private (int, List<QuotationWorkSheetTitle>?) GetVisibleTitles(int position)
        {
            int firstDuplicatedPosition = 0;

            List<QuotationWorkSheetTitle>? titleList_ = _callback.GetGroupTitle(position);

            if (titleList_ == null)
            {
                return (firstDuplicatedPosition, null);
            }

            List<QuotationWorkSheetTitle>? previousTitleList_ = _callback.GetGroupTitle(position - 1);

            if (previousTitleList_ == null)
            {
                return (firstDuplicatedPosition, titleList_);
            }

            for (int i = 0, count = titleList_.Count; i < count; i++)
            {
                QuotationWorkSheetTitle title_ = titleList_[i];

                QuotationWorkSheetTitle? preTitle_ = i >= previousTitleList_.Count ? null : previousTitleList_[i];

                if (preTitle_ != null && title_.FullTitle.Equals(preTitle_.FullTitle))
                    firstDuplicatedPosition = i + 1;
            }

            return (firstDuplicatedPosition, titleList_);
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDraw(c, parent, state);

            int left = parent.PaddingLeft;

            int right = parent.Width - parent.PaddingRight;

            int currentPriceLeft = left + DeviceUtil.Dip2Px(_context, 360f);

            int currentTaxPriceLeft = left + DeviceUtil.Dip2Px(_context, 430f);

            var childCount = parent.ChildCount;

            for (var i = 0; i < childCount; i++)
            {
                var child = parent.GetChildAt(i);

                var position = parent.GetChildAdapterPosition(child);

                var (num, titleList) = GetVisibleTitles(position);

                if (titleList == null)
                    continue;

                // Bands stack upward from the row's top edge. The last title sits directly above
                // the row and each earlier title one LabelHeight higher, filling the space
                // reserved in GetItemOffsets.
                int bottom = child.Top - LabelHeight;
                // The grey level starts 15 lighter for each skipped title and drops by 15 per band
                // going up. For example, three titles with none shared give 200, 185 and 170 from
                // the row upward.
                int opacity = 200 + num * 15;

                for (int index = titleList.Count - 1; index >= num; index--)
                {
                    QuotationWorkSheetTitle title_ = titleList[index];

                    int top = bottom + LabelHeight;
                    // The baseline is the band's vertical middle pushed down by a quarter of the
                    // text height, which roughly centres the text.
                    float y = (top - LabelHeight / 2) + TextHeight / 4;

                    _backgroundPaint.Color = Color.Rgb(opacity, opacity, opacity);

                    // 제목 배경 만드는 부분
                    c.DrawRect(left, bottom, right, top, _backgroundPaint);

                    // 제목 글씨 적는 부분
                    int currentTitleLeft = left + TextPadding * (title_.Level + 1);

                    // The title is indented one TextPadding per level and must end one TextPadding
                    // before the amount column, which is fixed at 360 dp.
                    int currentTitleWidth = currentPriceLeft - currentTitleLeft - TextPadding;

                    string currentTitle = GetCurrentTitleInMaxWidth(title_.CurrentTitle(), currentTitleWidth);

                    c.DrawText(currentTitle, currentTitleLeft, y, _textPaint);

                    // 금액 글씨 적는 부분
                    c.DrawText(title_.Amount.ToString("0.00"), currentPriceLeft, y, _textPaint);

                    // 세액 글씨 적는 부분
                    c.DrawText(title_.TaxAmount.ToString("0.00"), currentTaxPriceLeft, y, _textPaint);

                    bottom -= LabelHeight;
                    opacity -= 15;
                }
            }
        }

        private TextPaint CreateTextPaint()
        {
            var paint = new TextPaint
            {
                AntiAlias = true,
                TextSize = TextSize,
                Color = Color.Black,
                TextAlign = Paint.Align.Left,
                FakeBoldText = true
            };
            return paint;
        }

        private string GetCurrentTitleInMaxWidth(string title, int maxWidth)
        {
            if (_textPaint.GetTextWidth(title) < maxWidth)
                return title;
            else
            {
                // Drops one character at a time from the end and appends "..." until the text is
                // narrower than maxWidth. If not even "..." alone fits, the full title is
                // returned.
                for (int i = title.Length - 1; i >= 0; i--)
                {
                    string currentTitle_ = title.Substring(0, i);

                    currentTitle_ += "...";

                    float width = _textPaint.GetTextWidth(currentTitle_);

                    if (width < maxWidth)
                        return currentTitle_;
                }

                return title;
            }
        }

        public interface IDecorationCallback
        {
            /// <summary>
            /// May return null for a position with no header. It is also called with position - 1,
            /// which is -1 for the first row.
            /// </summary>
            List<QuotationWorkSheetTitle> GetGroupTitle(int position);
        }
    }
}
