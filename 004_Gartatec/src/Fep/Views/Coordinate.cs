/*
 * Converts between logical coordinates and device pixels using a divisor shared by all instances,
 * a per-instance scale and a device-space offset. A logical point maps to device X =
 * x*scale/LogicalUnitPerPixel + offset.X, and Y is negated before the offset is added, so logical
 * Y increases upward while device Y increases downward. The DeviceToLogical methods apply the
 * inverse. Lengths and sizes use only the ratio and ignore the offset and the flip. Setting Offset
 * or Scale, or calling ScaleAt, raises Changed.
 */
using System;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Views
{
    /// <summary>
    /// 座標変換を行うクラスです。
    /// </summary>
    /// <remarks>
    /// 座標変換では次の定数を使用します。
    /// 論理座標を物理座標に変換するときに LogicalUnitPerPixel で割ることにより長さを計算します。
    /// また座標を変換するときに、Offsetオブジェクトを使用します。
    /// </remarks>
    public class Coordinate
    {
        /// <summary>
        /// Static, so one value serves every instance; changing it does not raise Changed on any of
        /// them.
        /// </summary>
        public static int LogicalUnitPerPixel { get; set; }
        /// <summary>
        /// Device position of the logical origin: LogicalToDevice(0, 0) returns exactly this point.
        /// </summary>
        private Point2d _offset = new Point2d(0, 0);
        /// <summary>
        /// With scale 1 and the default divisor of 25, one device pixel spans 25 logical units.
        /// </summary>
        private float _scale = 1;

        public event EventHandler Changed;

        static Coordinate()
        {
            LogicalUnitPerPixel = 25;
        }
        /// <summary>
        /// デバイスの座標原点を示すオフセットを取得または設定します。
        /// </summary>
        public Point2d Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                // Changed fires only when the value really differs, whereas the Scale setter fires
                // it on every assignment.
                if (value != _offset)
                {
                    _offset = value;
                    OnCoordinateChanged();
                }
            }
        }

        public float Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                OnCoordinateChanged();
            }
        }
        /// <summary>
        /// Zooms about device point (x, y) so that point stays fixed. With offset 0, x = 100 and
        /// scale 2, the new offset is -100, and the logical point that was at device 100 lands at
        /// 2*100 - 100 = 100.
        /// </summary>
        public void ScaleAt(float scale, double x, double y)
        {
            ScaleAt(scale, x, y, _scale, _offset.X, _offset.Y);
        }
        /// <summary>
        /// The new scale and offset are computed from the supplied starting values, not the current
        /// ones, so scale acts as a total factor from that saved state and does not compound.
        /// </summary>
        public void ScaleAt(float scale, double x, double y, float initialScale, double offsetX, double offsetY)
        {
            _scale = initialScale * scale;
            double nx = offsetX * scale + x - x * scale;
            double ny = offsetY * scale + y - y * scale;
            _offset = new Point2d(nx, ny);
            OnCoordinateChanged();
        }
        /// <summary>
        /// 論理座標系でのオブジェクトの長さをデバイス長さに変換します。
        /// </summary>
        /// <param name="length">論理座標系での長さ。</param>
        public double LogicalToDevice(double length)
        {
            // At scale 1, 250 logical units become 250 * 1 / 25 = 10 device pixels.
            return length * _scale / LogicalUnitPerPixel;
        }
        /// <summary>
        /// デバイス座標系でのオブジェクトの長さを論理長さに変換します。
        /// </summary>
        /// <param name="length">デバイス座標系での長さ。</param>
        public double DeviceToLogical(double length)
        {
            return length * LogicalUnitPerPixel / _scale;
        }

        public double DeviceToLogicalNormal(double length)
        {
            // Ignores the current scale: 10 device units always become 250 logical units, whatever
            // the zoom.
            return length * LogicalUnitPerPixel;
        }

        /// <summary>
        /// 論理座標系での2次元の大きさをデバイス大きさに変換します。
        /// </summary>
        /// <param name="size">論理座標系での大きさ。</param>
        public Size2d LogicalToDevice(Size2d size)
        {
            return new Size2d(LogicalToDevice(size.Width), LogicalToDevice(size.Height));
        }

        /// <summary>
        /// デバイス座標系での2次元の大きさを論理大きさに変換します。
        /// </summary>
        /// <param name="size">デバイス座標系での大きさ。</param>
        public Size2d DeviceToLogical(Size2d size)
        {
            return new Size2d(DeviceToLogical(size.Width), DeviceToLogical(size.Height));
        }

        /// <summary>
        /// 論理座標系での2次元の座標点をデバイス座標系での座標点に変換します。
        /// </summary>
        public Point2d LogicalToDevice(Point2d pt)
        {
            var scale = _scale / (double)LogicalUnitPerPixel;
            return new Point2d(pt.X * scale + _offset.X, -pt.Y * scale + _offset.Y);
        }

        /// <summary>
        /// Treats the vector as a direction, so no offset is added; only the J component is negated
        /// for the Y flip.
        /// </summary>
        public Point2d LogicalToDevice(Vector2d vector)
        {
            return new Point2d(LogicalToDevice(vector.I), -LogicalToDevice(vector.J));
        }

        /// <summary>
        /// Each corner goes through the point conversion, offset and Y flip included, and the
        /// rectangle is rebuilt from the two results.
        /// </summary>
        public Rect2d LogicalToDevice(Rect2d rc)
        {
            var tl = LogicalToDevice(rc.TopLeft);
            var br = LogicalToDevice(rc.BottomRight);
            return new Rect2d(tl, br);
        }
        /// <summary>
        /// デバイス座標系での2次元の座標点を論理座標系での座標点に変換します。
        /// </summary>
        public Point2d DeviceToLogical(Point2d pt)
        {
            // With offset (100, 200) and scale 1, device (110, 190) becomes (10*25, -(-10)*25) =
            // (250, 250).
            double scale = LogicalUnitPerPixel / (double)_scale;
            return new Point2d((pt.X - _offset.X) * scale, -(pt.Y - _offset.Y) * scale);
        }
        public Rect2d DeviceToLogical(Rect2d rc)
        {
            var tl = DeviceToLogical(rc.TopLeft);
            var br = DeviceToLogical(rc.BottomRight);
            return new Rect2d(tl, br);
        }

        /// <summary>
        /// デバイス座標系での2次元の座標点を論理座標系の座標点に変換します。
        /// </summary>
        /// <param name="x">デバイスのX座標。</param>
        /// <param name="y">デバイスのY座標。</param>
        public Point2d DeviceToLogical(double x, double y)
        {
            double scale = LogicalUnitPerPixel / (double)_scale;
            return new Point2d((x - _offset.X) * scale, -(y - _offset.Y) * scale);
        }
        /// <summary>
        /// Gives the same result as the Point2d overload, taking separate coordinates.
        /// </summary>
        public Point2d LogicalToDevice(double x, double y)
        {
            var scale = (double)_scale / LogicalUnitPerPixel;
            return new Point2d(x * scale + _offset.X, -y * scale + _offset.Y);
        }

        /// <summary>
        /// The null-conditional call makes raising the event harmless when nothing is subscribed.
        /// </summary>
        internal void OnCoordinateChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

    }
}
