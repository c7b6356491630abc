using System;
using Android.Content;
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Tangos.utils;
using Gartatec.Measurement;

namespace Gartatec.Fep.Tangos
{
    /// <summary>
    /// A scanned room: its corners in metres (x0, y0, x1, y1, ...), as measured or with walls
    /// near a right angle to the first wall turned onto it.
    /// </summary>
    public class TangoRoom
    {
        private const float RENDER_PADDING_SCALE_FACTOR = 0.8f;

        private readonly float[] _measuredVertices;

        /// <summary>
        /// In degrees: a wall this close to a multiple of 90 degrees from the first is aligned.
        /// </summary>
        public float RangeToAlign { get; set; } = 2;

        public bool AdjustRightAngle { get; set; }

        /// <summary>
        /// Drawn turned so that the first wall lies level.
        /// </summary>
        public bool RotateRoom { get; set; }

        public TangoRoom(float[] vertices)
        {
            _measuredVertices = vertices;
        }

        public float[] Vertices => AdjustRightAngle ? AlignRightAngles(_measuredVertices) : _measuredVertices;

        public RectF GetBound()
        {
            return PolygonUtils.GetBoundsByVertices(GetDrawVertices());
        }

        /// <summary>
        /// Draws the room with its wall lengths, the plan bound fitted into the canvas; the plan's y
        /// runs up the canvas.
        /// </summary>
        public void DrawOnCanvas(Context context, Canvas canvas, RectF planBound)
        {
            var vertices = GetDrawVertices();
            int count = vertices.Length / 2;
            if (count < 2 || planBound.Width() <= 0 || planBound.Height() <= 0)
            {
                return;
            }

            float scale = Math.Min(canvas.Width / planBound.Width(), canvas.Height / planBound.Height()) * RENDER_PADDING_SCALE_FACTOR;
            float ToX(float x) => canvas.Width / 2f + (x - planBound.CenterX()) * scale;
            float ToY(float y) => canvas.Height / 2f - (y - planBound.CenterY()) * scale;

            var path = new Path();
            path.MoveTo(ToX(vertices[0]), ToY(vertices[1]));
            for (int i = 1; i < count; i++)
            {
                path.LineTo(ToX(vertices[2 * i]), ToY(vertices[2 * i + 1]));
            }
            path.Close();
            var paint = new Paint { AntiAlias = true, Color = Color.Black, StrokeWidth = DeviceUtil.Dip2Px(context, 2) };
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawPath(path, paint);

            var textPaint = new Paint { AntiAlias = true, Color = Color.Blue, TextSize = DeviceUtil.Sp2Px(context, 14) };
            textPaint.TextAlign = Paint.Align.Center;
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                double length = PolygonUtils.GetLineLength(vertices[2 * i], vertices[2 * i + 1], vertices[2 * j], vertices[2 * j + 1]);
                // Lengths are shown in the app's unit; the plan is in metres and the unit in mm.
                canvas.DrawText((length * 1000).LengthToString(),
                    ToX((vertices[2 * i] + vertices[2 * j]) / 2), ToY((vertices[2 * i + 1] + vertices[2 * j + 1]) / 2), textPaint);
            }
        }

        private float[] GetDrawVertices()
        {
            var vertices = Vertices;
            if (!RotateRoom || vertices.Length < 4)
            {
                return vertices;
            }
            double angle = -Math.Atan2(vertices[3] - vertices[1], vertices[2] - vertices[0]);
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            var rotated = new float[vertices.Length];
            for (int i = 0; i + 1 < vertices.Length; i += 2)
            {
                rotated[i] = (float)(vertices[i] * cos - vertices[i + 1] * sin);
                rotated[i + 1] = (float)(vertices[i] * sin + vertices[i + 1] * cos);
            }
            return rotated;
        }

        /// <summary>
        /// Each wall keeps its midpoint; its direction is turned onto the nearest multiple of 90
        /// degrees from the first wall when within RangeToAlign, and the corners are found again
        /// where the walls meet. A corner whose walls end up parallel stays where it was.
        /// </summary>
        private float[] AlignRightAngles(float[] vertices)
        {
            int count = vertices.Length / 2;
            if (count < 3)
            {
                return vertices;
            }
            var mx = new double[count];
            var my = new double[count];
            var angles = new double[count];
            for (int i = 0; i < count; i++)
            {
                int j = (i + 1) % count;
                mx[i] = (vertices[2 * i] + vertices[2 * j]) / 2.0;
                my[i] = (vertices[2 * i + 1] + vertices[2 * j + 1]) / 2.0;
                angles[i] = Math.Atan2(vertices[2 * j + 1] - vertices[2 * i + 1], vertices[2 * j] - vertices[2 * i]);
            }
            double range = RangeToAlign * Math.PI / 180;
            for (int i = 1; i < count; i++)
            {
                double quarters = Math.Round((angles[i] - angles[0]) / (Math.PI / 2));
                double aligned = angles[0] + quarters * Math.PI / 2;
                if (Math.Abs(angles[i] - aligned) <= range)
                {
                    angles[i] = aligned;
                }
            }
            var result = (float[])vertices.Clone();
            for (int j = 0; j < count; j++)
            {
                // Corner j joins wall j-1 to wall j.
                int i = (j + count - 1) % count;
                var corner = PolygonUtils.IntersectLines(mx[i], my[i], Math.Cos(angles[i]), Math.Sin(angles[i]),
                    mx[j], my[j], Math.Cos(angles[j]), Math.Sin(angles[j]));
                if (corner != null)
                {
                    result[2 * j] = corner.X;
                    result[2 * j + 1] = corner.Y;
                }
            }
            return result;
        }
    }
}
