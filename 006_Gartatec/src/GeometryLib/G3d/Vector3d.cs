/*
 * Mutable 3D vector value with settable I, J, K components, used both as a direction and as the
 * displacement between Point3d values. The arithmetic operators return new vectors, while
 * Normalize, SetLength and Reverse change the vector in place. Normalize's bool tells whether a
 * finite unit vector could be made, and SetLength and the Normalized property build on it. Cross,
 * Dot, AngleBetween and GetNormal supply the geometric products, and ToString and FromString use
 * the same comma-separated layout as Point3d.
 */
namespace Gartatec.GeometryLib.G3d
{
    //------------------------------------------------------------
    /// <summary>
    /// 倍精度3Dベクトル
    /// </summary>
    //------------------------------------------------------------
    public struct Vector3d
    {
        //----------------------------------------------------
        // フィールドと作成
        //----------------------------------------------------
        
        /// <summary>
        /// 要素
        /// </summary>
        private double _i, _j, _k;

        /// <summary>
        /// X方向単位ベクトル
        /// </summary>
        public static Vector3d NormalX
        {
            get
            {
                // Each access builds a new vector, so changing the returned copy cannot alter the
                // axis seen by later callers.
                return new Vector3d(1.0, 0.0, 0.0);
            }
        }

        /// <summary>
        /// Y方向単位ベクトル
        /// </summary>
        public static Vector3d NormalY
        {
            get
            {
                return new Vector3d(0.0, 1.0, 0.0);
            }
        }

        /// <summary>
        /// Z方向単位ベクトル
        /// </summary>
        public static Vector3d NormalZ
        {
            get
            {
                return new Vector3d(0.0, 0.0, 1.0);
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i">I座標</param>
        /// <param name="j">J座標</param>
        /// <param name="k">K座標</param>
        //------------------------------------------------------------
        public Vector3d(double i, double j, double k)
        {
            _i = i;
            _j = j;
            _k = k;
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="from">始点</param>
        /// <param name="to">終点</param>
        //------------------------------------------------------------
        public Vector3d(Point3d from, Point3d to)
        {
            // Gives the vector from "from" to "to", the same as to − from.
            _i = to.X - from.X;
            _j = to.Y - from.Y;
            _k = to.Z - from.Z;
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vt2d"></param>
        //------------------------------------------------------------
        public Vector3d(Vector2d vt2d)
        {
            // The 2D vector gets K = 0.
            _i = vt2d.I;
            _j = vt2d.J;
            _k = 0.0;
        }

        //------------------------------------------------------------
        /// <summary>
        /// ベクトル→点 変換演算子
        /// </summary>
        /// <param name="vt">変換対象</param>
        /// <returns>変換結果</returns>
        //------------------------------------------------------------
        public static explicit operator Point3d(Vector3d vt)
        {
            return new Point3d(vt.I, vt.J, vt.K);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 和演算子
        /// </summary>
        /// <param name="v1">左辺</param>
        /// <param name="v2">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Vector3d operator + (Vector3d v1, Vector3d v2)
        {
            return new Vector3d(v1._i + v2._i, v1._j + v2._j, v1._k + v2._k);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 差演算子
        /// </summary>
        /// <param name="v1">左辺</param>
        /// <param name="v2">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Vector3d operator - (Vector3d v1, Vector3d v2)
        {
            return new Vector3d(v1._i - v2._i, v1._j - v2._j, v1._k - v2._k);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 符号変更
        /// </summary>
        /// <param name="vt">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Vector3d operator - (Vector3d vt)
        {
            return new Vector3d(-vt._i, -vt._j, -vt._k);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 倍演算子
        /// </summary>
        /// <param name="vt">左辺</param>
        /// <param name="scale">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Vector3d operator * (Vector3d vt , double scale)
        {
            // Scales every component; a negative factor reverses the direction.
            return new Vector3d(vt._i * scale, vt._j * scale, vt._k * scale);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 分割演算子
        /// </summary>
        /// <param name="vt">左辺</param>
        /// <param name="scale">右辺</param>
        /// <returns>結果</returns>
        //------------------------------------------------------------
        public static Vector3d operator / (Vector3d vt , double scale)
        {
            // Division by 0 follows double rules and gives infinities or NaN instead of an
            // exception.
            return new Vector3d(vt._i / scale, vt._j / scale, vt._k / scale);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="vt1">左辺</param>
        /// <param name="vt2">右辺</param>
        /// <returns>等価のときはtrue、非等価のときはfalse</returns>
        //------------------------------------------------------------
        public static bool operator == (Vector3d vt1, Vector3d vt2)
        {
            // Each component is compared with GeoMath.AreGeoEqual rather than exact ==, and all
            // three must match.
            return GeoMath.AreGeoEqual(vt1._i, vt2._i) && GeoMath.AreGeoEqual(vt1._j, vt2._j) && GeoMath.AreGeoEqual(vt1._k, vt2._k);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="vt1">左辺</param>
        /// <param name="vt2">右辺</param>
        /// <returns>等価のときはfalse、非等価のときはtrue</returns>
        //------------------------------------------------------------
        public static bool operator != (Vector3d vt1, Vector3d vt2)
        {
            return !(vt1 == vt2);
        }

        //----------------------------------------
        // 座標情報
        //----------------------------------------

        /// <summary>
        /// I座標プロパティ
        /// </summary>
        public double I
        {
            get
            {
                return _i;
            }

            // The setters make this a mutable struct. A change made on a copy, such as a value
            // returned by a property or a list indexer, is lost unless that copy is written back.
            set
            {
                _i = value;
            }
        }

        /// <summary>
        /// J座標プロパティ
        /// </summary>
        public double J
        {
            get
            {
                return _j;
            }

            set
            {
                _j = value;
            }
        }

        /// <summary>
        /// K座標プロパティ
        /// </summary>
        public double K
        {
            get
            {
                return _k;
            }

            set
            {
                _k = value;
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// モジュールの自乗値取得プロパティ
        /// </summary>
        //------------------------------------------------------------
        public double LengthSquare
        {
            get
            {
                // Skips the square root, e.g. (1, 2, 2) gives 9 while Length gives 3.
                return _i * _i + _j * _j + _k * _k;
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// モジュール取得プロパティ
        /// </summary>
        //------------------------------------------------------------
        public double Length
        {
            get
            {
                return System.Math.Sqrt(_i * _i + _j * _j + _k * _k);
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// 正規化演算
        /// </summary>
        //------------------------------------------------------------
        public bool Normalize()
        {
            // invLen holds the plain length, and each component is divided by it. For (3, 0, 4)
            // the length is 5, giving (0.6, 0, 0.8).
            double invLen = Length;
            double i = _i / invLen;
            double j = _j / invLen;
            double k = _k / invLen;
            // A zero vector gives 0 / 0 = NaN. In that case the components are left unchanged and
            // false is returned, so callers that need a unit vector must check the result.
            if (!GeoMath.IsFinite(i) || !GeoMath.IsFinite(j) || !GeoMath.IsFinite(k))
                return false;
            _i = i;
            _j = j;
            _k = k;
            return true;
        }

        //------------------------------------------------------------
        /// <summary>
        /// 正規化プロパティ
        /// </summary>
        //------------------------------------------------------------
        public Vector3d Normalized
        {
            get
            {
                // Works on a copy. If normalizing fails the copy comes back unchanged, so a zero
                // vector stays zero with no failure reported.
                Vector3d vt = new Vector3d(_i , _j , _k);
                vt.Normalize();

                return vt;
            }
        }


        //------------------------------------------------------------
        /// <summary>
        /// 外積演算
        /// </summary>
        /// <param name="rhs">右辺</param>
        /// <returns>this * rhs</returns>
        //------------------------------------------------------------
        public Vector3d Cross(Vector3d rhs)
        {
            // Right-handed cross product: (1, 0, 0) × (0, 1, 0) gives (0·0 − 0·1, 0·0 − 1·0, 1·1 −
            // 0·0) = (0, 0, 1). Swapping the operands negates the result, and parallel vectors
            // give zero.
            return new Vector3d(
                _j * rhs._k - _k * rhs._j,
                _k * rhs._i - _i * rhs._k,
                _i * rhs._j - _j * rhs._i);
        }


        //------------------------------------------------------------
        /// <summary>
        /// 内積演算
        /// </summary>
        /// <param name="rhs">右辺</param>
        /// <returns>this * rhs</returns>
        //------------------------------------------------------------
        public double Dot(Vector3d rhs)
        {
            // The result is zero for perpendicular vectors and equals LengthSquare when rhs is
            // this vector.
            return _i * rhs._i + _j * rhs._j + _k * rhs._k;
        }

        //------------------------------------------------------------
        /// <summary>
        /// ベクトル同士の成す角度を返します
        /// </summary>
        //------------------------------------------------------------
        public Angle AngleBetween(Vector3d vt)
        {
            // The cosine is the dot product over both lengths. A zero-length operand makes it
            // non-finite, and the returned Angle is then flagged invalid.
            double cos = Dot(vt) / (Length * vt.Length);
            // The Max clamp stops rounding that pushes |cos| just above 1 from handing Sqrt a
            // negative argument, which would give NaN. sin is never negative, so the angle lies
            // between 0 and 180 degrees and carries no turning direction.
            double sin = System.Math.Sqrt(System.Math.Max(0.0, 1 - cos * cos));
            return new Angle(cos, sin, GeoMath.IsFinite(cos) && GeoMath.IsFinite(sin));
        }

        //------------------------------------------------------------
        /// <summary>
        /// モジュールを設定する
        /// </summary>
        /// <param name="len">長さ</param>
        //------------------------------------------------------------
        public bool SetLength(double len)
        {
            // Normalizes first, so a zero vector fails and stays unchanged. A negative len points
            // the result the other way: (0, 3, 0) with len −2 becomes (0, −2, 0).
            if (!Normalize())
                return false;
            _i *= len;
            _j *= len;
            _k *= len;
            return true;
        }

        //------------------------------------------------------------
        /// <summary>
        /// このベクトルを反転する。
        /// </summary>
        //------------------------------------------------------------
        public void Reverse()
        {
            _i = -_i;
            _j = -_j;
            _k = -_k;
        }

        //------------------------------------------------------------
        /// <summary>
        /// 平面の法線を取得する
        /// </summary>
        /// <param name="pt1">三次元座標上の点１</param>
        /// <param name="pt2">三次元座標上の点２</param>
        /// <param name="pt3">三次元座標上の点３</param>
        /// <returns>ベクトル</returns>
        //------------------------------------------------------------
        public static Vector3d GetNormal(Point3d pt1, Point3d pt2, Point3d pt3)
        {
            Vector3d v1, v2, normal;
            // The normal is (pt2 − pt1) × (pt3 − pt2), so points listed counterclockwise as seen
            // from +Z, such as (0, 0, 0), (1, 0, 0), (1, 1, 0), give (0, 0, 1). Collinear or
            // repeated points give a zero cross product; Normalize then fails and the zero vector
            // is returned.
            v1 = pt2 - pt1;
            v2 = pt3 - pt2;
            normal = v1.Cross(v2);
            normal.Normalize();
            return normal;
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
            // Uses the same comma-joined layout as Point3d, so the text of a point and of a vector
            // with equal components is the same.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(GeoMath.ToString(_i));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_j));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_k));
            return sb.ToString();
        }

        //--------------------------------------------------
        /// <summary>
        /// 文字列をパースしてベクトル情報に変換する
        /// </summary>
        /// <param name="str">パースする文字列</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
        public static Vector3d? FromString(string str)
        {
            // Null or empty text gives null rather than a vector.
            if (string.IsNullOrEmpty(str))
                return null;

            try
            {
                // Splits on the first two commas, as Point3d.FromString does. For "0,-1,2" the
                // pieces are "0", "-1" and "2"; text with fewer than two commas gives null.
                int p1 = str.IndexOf(',');
                int p2 = str.IndexOf(',', p1 + 1);
                if(p1 == -1 || p2 == -1)
                    return null;

                double x = GeoMath.ToDouble(str.Substring(0, p1));
                double y = GeoMath.ToDouble(str.Substring(p1 + 1, p2 - p1 - 1));
                double z = GeoMath.ToDouble(str.Substring(p2 + 1));
                return new Vector3d(x, y, z);
            }
            catch (System.Exception exp)
            {
                // A parse exception is logged under the Vector3d name and turned into a null
                // result.
                LogGeo.LogWarn("Vector3d.FromString", exp);
            }
            return null;
        }
    }
}
