/*
 * Draws grouped-list section headers in a RecyclerView. A callback gives each adapter position a
 * group label, and a group starts wherever the label differs from the previous one. GetItemOffsets
 * reserves LabelHeight above the first item of each group. OnDraw paints a label band in that gap.
 * OnDrawOver paints a header pinned to the top for the first visible item's group, which the next
 * group's header pushes up as it arrives. All of this runs only while Orientation is 0.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Java.Lang;


namespace Gartatec.Droid.Widget
{
	public class LabelDecoration : RecyclerView.ItemDecoration
    {

		private IDecorationCallback _callback;

		public int Orientation { get; set; }
		public int LabelHeight { get; set; }
		public int TextSize { get; set; }

		public LabelDecoration(Context context, IDecorationCallback callback)
		{
			_callback = callback;

			TextSize = context.Resources.GetDimensionPixelSize(Resource.Dimension.sp_14);
			LabelHeight = context.Resources.GetDimensionPixelSize(Resource.Dimension.label_top_gap);
		}

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			base.GetItemOffsets(outRect, view, parent, state);

			if (Orientation == 0)
			{
				var position = parent.GetChildAdapterPosition(view);
				// Items whose label is null get no gap.
				var label = _callback.GetGroupLabel(position);
				if (label == null)
				{
					return;
				}

				if (IsFirstInGroup(position))
				{
					outRect.Top = LabelHeight;
				}
			}
		}

		public override void OnDraw(Canvas canvas, RecyclerView parent, RecyclerView.State state)
		{
			base.OnDraw(canvas, parent, state);

			if (Orientation == 0)
			{
				DrawLabelText(canvas, parent);
			}
		}

		/// <summary>
		/// For each visible child that starts a group, the gap above it is filled and the label is
		/// drawn with its baseline at the band's middle plus a quarter of the text height. Example:
		/// LabelHeight 40 and text height 20 put the baseline 15 px above the child's top.
		/// </summary>
		private void DrawLabelText(Canvas canvas, RecyclerView recyclerView)
		{
			var paint = CreatePaint();
			var textPaint = CreateTextPaint();
			
			float textHeight = (float)textPaint.GetTextHeight();

			var left = recyclerView.PaddingLeft;
			var right = recyclerView.Width - recyclerView.PaddingRight;

			int childCnt = recyclerView.ChildCount;
			for (var i = 0; i < childCnt; i++)
			{
				var child = recyclerView.GetChildAt(i);
				var position = recyclerView.GetChildAdapterPosition(child);

				if (IsFirstInGroup(position))
				{
					var label = _callback.GetGroupLabel(position);
					if (label == null)
					{
						return;
					}
					
					var top = child.Top - LabelHeight;
					var bottom = child.Top;

					canvas.DrawRect(left, top, right, bottom, paint);
					canvas.DrawText(label, left + 30f, bottom - LabelHeight / 2 + textHeight / 4f, textPaint);
				}
			}
		}

		public override void OnDrawOver(Canvas canvas, RecyclerView parent, RecyclerView.State state)
		{
			base.OnDrawOver(canvas, parent, state);

			var paint = CreatePaint();
			var textPaint = CreateTextPaint();
			
			float textHeight = (float)textPaint.GetTextHeight();

			// The layout manager must be a LinearLayoutManager, or this cast throws.
			var position = ((LinearLayoutManager)parent.GetLayoutManager()).FindFirstVisibleItemPosition();
			var label = _callback.GetGroupLabel(position);
			if (label == null)
			{
				return;
			}

			var left = parent.PaddingLeft;
			var right = parent.Width - parent.PaddingRight;

			var childCnt = parent.ChildCount;
			for (var i = 0; i < childCnt; i++)
			{
				var child = parent.GetChildAt(i);
				// When the top group is about to end and a child's bottom lies between 0 and
				// LabelHeight, the pinned header is cut to that bottom and its text moves up by
				// the same amount. Example: LabelHeight 40 and bottom 25 draw a 25 px band with
				// the text 15 px higher.
				if (IsLastInGroup(position))
				{
					int bottom = child.Bottom;
					if (bottom <= LabelHeight && bottom > 0)
					{
						canvas.DrawRect(left, 0, right, bottom, paint);
						canvas.DrawText(label, 30, LabelHeight / 2 + textHeight / 4f - (LabelHeight - bottom), textPaint);
						return;
					}
				}
			}

            // In all other cases the full pinned header is drawn at the top.
            canvas.DrawRect(left, 0, right, LabelHeight, paint);
            canvas.DrawText(label, 30, LabelHeight / 2 + textHeight / 4f, textPaint);
        }

		private bool IsFirstInGroup(int pos)
		{
            // Position 0 always starts a group.
            if (pos == 0)
            {
                return true;
            }

            var prevLabel = _callback.GetGroupLabel(pos - 1);
            var label = _callback.GetGroupLabel(pos);
			// A null or empty previous label does not start a new group; otherwise a change of
			// label does, including a change to null.
			if (string.IsNullOrEmpty(prevLabel))
			{
				return false;
			}
			else
			{
				return !prevLabel.Equals(label);
			}
		}

        /// <summary>
        /// label.Equals needs a non-null label here. The callback is also asked for pos + 1, so it
        /// must cope with a position past the last item.
        /// </summary>
        private bool IsLastInGroup(int pos)
        {
            var label = _callback.GetGroupLabel(pos);
            var nextLabel = _callback?.GetGroupLabel(pos + 1);

            return !label.Equals(nextLabel);
        }

		private Paint CreatePaint()
		{
			// This is an opaque light grey background for the label bands.
			return new Paint()
			{
				Color = Color.Argb(255, 239, 239, 239)
			};
		}

		private TextPaint CreateTextPaint()
		{
			return new TextPaint()
			{
				AntiAlias = true,
				TextSize = TextSize,
				Color = Color.Black,
				TextAlign = Paint.Align.Left,
				FakeBoldText = true
			};
		}

		/// <summary>
		/// Returns the group label for an adapter position; null means the item has no label.
		/// </summary>
		public interface IDecorationCallback
		{
			string GetGroupLabel(int position);
		}
	}
}
