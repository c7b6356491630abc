/*
 * Draws an arrow's shaft and then its two optional arrowheads with one shared paint. For the
 * triangle-headed styles, each arrowed end of the shaft is pulled back toward the other end by one
 * stroke width along the shaft's direction before the line is drawn.
 */
using SkiaSharp;

namespace Gartatec.Sketchs.Skia
{
    public static class LineDrawingHelper
    {
        public static void DrawArrow(this SKCanvas canvas, Arrow arrow, SKPaint paint)
        {
            // 计算线条偏移
            var offset = Vector2Extensions.Normalize(arrow.P1 - arrow.P2) * arrow.StrokeWidth;

            // 绘制线条 
            var p1 = arrow.P1;
            var p2 = arrow.P2;
            // The offset points from P2 toward P1. With P1 (0,0), P2 (10,0) and a stroke width of
            // 2, the offset is (-2,0). Arrow styles not listed here keep the full shaft length.
            if (arrow.ArrowStyle == ArrowStyle.EquilateralTriangle ||
                arrow.ArrowStyle == ArrowStyle.Triangle30ToBar ||
                arrow.ArrowStyle == ArrowStyle.Triangle45ToBar ||
                arrow.ArrowStyle == ArrowStyle.Triangle60ToBar
            )
            {
                // A single arrow pulls in only the P2 end, giving (8,0) in the example. A double
                // arrow also moves P1 to (2,0), and any other LineStyle leaves both ends alone.
                if (arrow.LineStyle == LineStyle.SingleArrow)
                {
                    p2 = p2 + offset;
                }
                else if (arrow.LineStyle == LineStyle.DoubleArrow)
                {
                    p1 = p1 - offset;
                    p2 = p2 + offset;
                }
            }
            canvas.DrawLine(p1, p2, paint);

            // 绘制箭头
            if (arrow.ArrowHead1 is Arrowhead head1)
            {
                // Heads are drawn after the shaft, so they sit on top of it; a null value or one
                // that is not an Arrowhead is skipped.
                head1.DrawArrowhead(canvas, paint);
            }
            if (arrow.ArrowHead2 is Arrowhead head2)
            {
                head2.DrawArrowhead(canvas, paint);
            }
        }
    }
}
