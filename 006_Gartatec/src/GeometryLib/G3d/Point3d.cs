/*
 * Immutable 3D point value whose readonly coordinates are set only in its constructors.
 * Subtracting two points gives a Vector3d, and adding or subtracting a Vector3d gives a new point;
 * the explicit cast to Vector3d reads the same three numbers as a position vector. Equality
 * compares each coordinate through GeoMath.AreGeoEqual. ToString writes comma-separated "x,y,z"
 * text, which FromString splits back into three numbers.
 */
namespace Gartatec.GeometryLib.G3d
{
    //------------------------------------------------------------
    /// <summary>
    /// 倍精度3D点
    /// </summary>
    //------------------------------------------------------------
    public struct Point3d
    {
        /// <summary>
        /// 要素
        /// </summary>
        private readonly double _x, _y, _z;

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="z">Z座標</param>
        //------------------------------------------------------------
        public Point3d(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pt2d">2D点</param>
        //------------------------------------------------------------
        public Point3d(Point2d pt2d)
        {
            // A 2D point is placed in the z = 0 plane.
            _x = pt2d.X;
            _y = pt2d.Y;
            _z = 0.0;
        }

        //------------------------------------------------------------
        /// <summary>
        /// 点→ベクトル変換演算子
        /// </summary>
        /// <param name="pt">変換対象</param>
        /// <returns>変換結果</returns>
        //------------------------------------------------------------
        public static explicit operator Vector3d(Point3d pt)
        {
            // Only the type changes: the three coordinates are copied as they are, so (1, 2, 3)
            // becomes the vector (1, 2, 3).
            return new Vector3d(pt._x, pt._y, pt._z);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 差演算子
        /// </summary>
        /// <param name="pt1">左辺</param>
        /// <param name="pt2">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Vector3d operator - (Point3d pt1, Point3d pt2)
        {
            // pt1 − pt2 is the vector from pt2 to pt1, e.g. (3, 1, 0) − (1, 1, 0) = (2, 0, 0).
            return new Vector3d(pt1._x - pt2._x, pt1._y - pt2._y, pt1._z - pt2._z);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 和演算子
        /// </summary>
        /// <param name="pt">左辺</param>
        /// <param name="vt">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Point3d operator + (Point3d pt, Vector3d vt)
        {
            // Moves the point by the vector and returns a new point; the operand itself is
            // immutable.
            return new Point3d(pt._x + vt.I, pt._y + vt.J, pt._z + vt.K);
        }
        
        //------------------------------------------------------------
        /// <summary>
        /// 差演算子
        /// </summary>
        /// <param name="pt">左辺</param>
        /// <param name="vt">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Point3d operator - (Point3d pt, Vector3d vt)
        {
            return new Point3d(pt._x - vt.I, pt._y - vt.J, pt._z - vt.K);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="pt1">左辺</param>
        /// <param name="pt2">右辺</param>
        /// <returns>等価のときはtrue、非等価のときはfalse</returns>
        //------------------------------------------------------------
        public static bool operator == (Point3d pt1, Point3d pt2)
        {
            // Each coordinate is compared with GeoMath.AreGeoEqual rather than exact ==, and all
            // three must match.
            return GeoMath.AreGeoEqual(pt1._x, pt2._x) && GeoMath.AreGeoEqual(pt1._y, pt2._y) && GeoMath.AreGeoEqual(pt1._z, pt2._z);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="pt1">左辺</param>
        /// <param name="pt2">右辺</param>
        /// <returns>等価のときはfalse、非等価のときはtrue</returns>
        //------------------------------------------------------------
        public static bool operator != (Point3d pt1, Point3d pt2)
        {
            return !(pt1 == pt2);
        }

        /// <summary>
        /// X座標プロパティ
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// Y座標プロパティ
        /// </summary>
        public double Y
        {
            get
            {
                return _y;
            }
        }

        /// <summary>
        /// Z座標プロパティ
        /// </summary>
        public double Z
        {
            get
            {
                return _z;
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// 距離の自乗値を求める演算
        /// </summary>
        /// <param name="pt">求めたい点</param>
        /// <returns>距離の自乗値</returns>
        //------------------------------------------------------------
        public double DistanceSqr(Point3d pt)
        {
            // The squared distance avoids the square root and orders points the same way Distance
            // does. From (0, 0, 0) to (1, 2, 2) it is 1 + 4 + 4 = 9, and Distance returns 3.
            double dx = X - pt.X;
            double dy = Y - pt.Y;
            double dz = Z - pt.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        //------------------------------------------------------------
        /// <summary>
        /// 距離を求める演算
        /// </summary>
        /// <param name="pt">求めたい点</param>
        /// <returns>距離</returns>
        //------------------------------------------------------------
        public double Distance(Point3d pt)
        {
            return System.Math.Sqrt(DistanceSqr(pt));
        }

        //----------------------------------------
        // 文字列処理
        //----------------------------------------

        //--------------------------------------------------
        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns>文字列化された座標値</returns>
        //--------------------------------------------------
        public override string ToString()
        {
            // Each coordinate is formatted by GeoMath.ToString and joined with commas and no
            // spaces, the layout FromString splits on.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(GeoMath.ToString(_x));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_y));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_z));
            return sb.ToString();
        }

        //--------------------------------------------------
        /// <summary>
        /// 文字列をパースして点情報に変換する
        /// </summary>
        /// <param name="str">パースする文字列</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
        public static Point3d? FromString(string str)
        {
            // Null or empty text gives null rather than a point.
            if (string.IsNullOrEmpty(str))
                return null;

            try
            {
                // Splits on the first two commas. For "1.5,2,3", p1 = 3 and p2 = 5, so x comes
                // from "1.5", y from "2" and z from "3"; text with fewer than two commas gives
                // null.
                int p1 = str.IndexOf(',');
                int p2 = str.IndexOf(',', p1 + 1);
                if(p1 == -1 || p2 == -1)
                    return null;

                double x = GeoMath.ToDouble(str.Substring(0, p1));
                double y = GeoMath.ToDouble(str.Substring(p1 + 1, p2 - p1 - 1));
                // Everything after the second comma, including any further commas, is handed to
                // the z parser.
                double z = GeoMath.ToDouble(str.Substring(p2 + 1));
                return new Point3d(x, y, z);
            }
            catch (System.Exception exp)
            {
                // Any exception raised while parsing is logged as a warning and turned into a null
                // result instead of propagating.
                LogGeo.LogWarn("Point3d.FromString", exp);
            }
            return null;
        }
    }
}
