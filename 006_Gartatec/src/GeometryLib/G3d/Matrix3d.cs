/*
 * Holds a 3D affine transform as a Matrix3dData value: a 3×3 linear part in m11..m33 plus a
 * translation row m41..m43, starting from identity. The builder methods (Translate, Scale,
 * ScaleAt, RotateAt, Shear) each build a fresh Matrix3dData and pass it to Multiply, which folds
 * it into _data on the append or prepend side. Because of this, the order of calls sets the order
 * in which the transforms combine. The Transform overloads apply _data to points and vectors
 * through GeoApiMatrix3d: arrays, lists and ref arguments are changed in place, and 2D input
 * yields new 3D results. Other members read the matrix back out as a determinant, an inverse, a
 * quaternion, a scale and offset, or a string.
 */
using System.Collections.Generic;

namespace Gartatec.GeometryLib.G3d
{
    //------------------------------------------------------------
    /// <summary>
    /// 倍精度3D行列クラス
    /// </summary>
    //------------------------------------------------------------
    public sealed class Matrix3d
    {
        //------------------------------------------------------------
        // フィールドと作成
        //------------------------------------------------------------

        /// <summary>
        /// 行列の要素
        /// </summary>
        private Matrix3dData _data = Matrix3dData.Identity;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Matrix3d()
        {
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="m11"></param>
        /// <param name="m12"></param>
        /// <param name="m13"></param>
        /// <param name="m21"></param>
        /// <param name="m22"></param>
        /// <param name="m23"></param>
        /// <param name="m31"></param>
        /// <param name="m32"></param>
        /// <param name="m33"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        //------------------------------------------------------------
        public Matrix3d(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33, double dx, double dy, double dz)
        {
            // _data already holds the identity from its field initializer, which runs before this
            // body. The arguments then overwrite the linear part and the translation row, with dx,
            // dy and dz going into m41, m42 and m43.
            _data.m11 = m11;
            _data.m12 = m12;
            _data.m13 = m13;
            _data.m21 = m21;
            _data.m22 = m22;
            _data.m23 = m23;
            _data.m31 = m31;
            _data.m32 = m32;
            _data.m33 = m33;
            _data.m41 = dx;
            _data.m42 = dy;
            _data.m43 = dz;
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mt2d">2D行列変換</param>
        //------------------------------------------------------------
        public Matrix3d(Matrix2d mt2d)
        {
            // A null mt2d leaves the identity. Otherwise only the 2D linear entries and DX, DY are
            // copied, so m13, m23, m31 and m32 stay 0, m33 stays 1 and DZ stays 0.
            if (mt2d != null)
            {
                _data.m11 = mt2d.M11;
                _data.m12 = mt2d.M12;
                _data.m21 = mt2d.M21;
                _data.m22 = mt2d.M22;
                _data.m41 = mt2d.DX;
                _data.m42 = mt2d.DY;
            }
        }


        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">行列</param>
        //------------------------------------------------------------
        public Matrix3d(ref Matrix3dData data)
        {
            // Matrix3dData is a value type, so this assignment copies it. Later changes to the
            // caller's variable do not reach this matrix.
            _data = data;
        }

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">行列</param>
        //------------------------------------------------------------
        public Matrix3d(Matrix3dData data)
        {
            // Makes the same copy as the ref overload, for callers holding a temporary value such
            // as new Matrix3dData(q) in FromQuaternion.
            _data = data;
        }


        //------------------------------------------------------------
        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="rhs">行列</param>
        //------------------------------------------------------------
        public Matrix3d(Matrix3d rhs)
        {
            // A null rhs leaves this matrix as identity instead of throwing.
            if (rhs != null)
                _data = rhs._data;
        }

        //------------------------------------------------------------
        /// <summary>
        /// 指定軸、角度の回転行列を生成
        /// </summary>
        /// <param name="axis">回転軸</param>
        /// <param name="ang">回転角</param>
        //------------------------------------------------------------
        public Matrix3d(Vector3d axis, Angle ang)
        {
            // Starts from identity and appends a rotation about an axis through the origin. If
            // RotateAt returns early, for instance on a zero axis, the result stays identity.
            Rotate(axis, ang, Matrix3dOrder.Matrix3dOrderAppend);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 指定軸、中心点、角度の回転行列を生成
        /// </summary>
        /// <param name="axis">回転軸</param>
        /// <param name="pt">中心点</param>
        /// <param name="ang">回転角</param>
        //------------------------------------------------------------
        public Matrix3d(Vector3d axis, Point3d pt, Angle ang)
        {
            // Works like the axis constructor, but the axis passes through pt, which RotateAt
            // keeps fixed.
            RotateAt(axis, pt, ang, Matrix3dOrder.Matrix3dOrderAppend);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 移動行列を生成
        /// </summary>
        /// <param name="vt">移動ベクトル</param>
        //------------------------------------------------------------
        public Matrix3d(Vector3d vt)
        {
            // Appending a translation to the identity gives a pure translation whose DX, DY, DZ
            // are vt.I, vt.J, vt.K.
            Translate(vt, Matrix3dOrder.Matrix3dOrderAppend);
        }

        //------------------------------------
        // プロパティ
        //------------------------------------

        /// <summary>
        /// 行列の要素プロパティ
        /// </summary>
        public Matrix3dData MatrixData
        {
            get
            {
                // Returns a copy of the struct, so changing the returned value does not change
                // this matrix.
                return _data;
            }
        }

        public double M11
        {
            get
            {
                return _data.m11;
            }
        }
        public double M12
        {
            get
            {
                return _data.m12;
            }
        }
        public double M13
        {
            get
            {
                return _data.m13;
            }
        }
        public double M21
        {
            get
            {
                return _data.m21;
            }
        }
        public double M22
        {
            get
            {
                return _data.m22;
            }
        }
        public double M23
        {
            get
            {
                return _data.m23;
            }
        }
        public double M31
        {
            get
            {
                return _data.m31;
            }
        }
        public double M32
        {
            get
            {
                return _data.m32;
            }
        }
        public double M33
        {
            get
            {
                return _data.m33;
            }
        }
        /// <summary>
        /// The translation row is stored in m41..m43 and exposed as DX, DY and DZ rather than as
        /// M41..M43.
        /// </summary>
        public double DX
        {
            get
            {
                return _data.m41;
            }
        }
        public double DY
        {
            get
            {
                return _data.m42;
            }
        }
        public double DZ
        {
            get
            {
                return _data.m43;
            }
        }

        //------------------------------
        // 全体設定
        //------------------------------

        //------------------------------------------------------------
        /// <summary>
        /// 要素を設定する
        /// </summary>
        /// <param name="m11"></param>
        /// <param name="m12"></param>
        /// <param name="m13"></param>
        /// <param name="m21"></param>
        /// <param name="m22"></param>
        /// <param name="m23"></param>
        /// <param name="m31"></param>
        /// <param name="m32"></param>
        /// <param name="m33"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="dz"></param>
        //------------------------------------------------------------
        public void SetElements(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33, double dx, double dy, double dz)
        {
            // Overwrites every entry the class exposes, unlike Multiply, which composes with what
            // is already there. The previous transform is lost.
            _data.m11 = m11;
            _data.m12 = m12;
            _data.m13 = m13;
            _data.m21 = m21;
            _data.m22 = m22;
            _data.m23 = m23;
            _data.m31 = m31;
            _data.m32 = m32;
            _data.m33 = m33;
            _data.m41 = dx;
            _data.m42 = dy;
            _data.m43 = dz;
        }


        //------------------------------------------------------------
        /// <summary>
        /// 要素を設定する
        /// </summary>
        /// <param name="data">行列</param>
        //------------------------------------------------------------
        public void SetElements(ref Matrix3dData data)
        {
            // Copies the struct, as the ref constructor does, so the caller's variable and this
            // matrix stay independent.
            _data = data;
        }


        //------------------------------------------------------------
        /// <summary>
        /// 要素を取得する
        /// </summary>
        /// <param name="data">行列</param>
        //------------------------------------------------------------
        public void GetElements(out Matrix3dData data)
        {
            // The out parameter receives a copy, so edits made to it only take effect after
            // passing it back through SetElements.
            data = _data;
        }

        //------------------------------------------------------------
        /// <summary>
        /// 設定をコピーする
        /// </summary>
        /// <param name="rhs">行列</param>
        //------------------------------------------------------------
        public void Set(Matrix3d rhs)
        {
            // rhs must be non-null: unlike the copy constructor there is no null check, and
            // rhs._data is read directly.
            _data = rhs._data;
        }

        //------------------------------------------------------------
        /// <summary>
        /// リセット
        /// </summary>
        //------------------------------------------------------------
        public void Reset()
        {
            // Writes the identity values field by field. Afterwards the matrix has no rotation,
            // scale, shear or translation.
            _data.m11 = 1.0;
            _data.m12 = 0.0;
            _data.m13 = 0.0;
            _data.m21 = 0.0;
            _data.m22 = 1.0;
            _data.m23 = 0.0;
            _data.m31 = 0.0;
            _data.m32 = 0.0;
            _data.m33 = 1.0;
            _data.m41 = 0.0;
            _data.m42 = 0.0;
            _data.m43 = 0.0;
        }


        //------------------------------
        // 行列演算
        //------------------------------

        //------------------------------------------------------------
        /// <summary>
        /// 乗算
        /// </summary>
        /// <param name="rhs">行列</param>
        //------------------------------------------------------------
        public void Multiply(ref Matrix3dData rhs, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // Both branches write the product back into _data, which is also one of the inputs.
            // Append passes the current data as the first operand and rhs as the second, and
            // Prepend swaps them. Matrix products do not commute, so the two choices generally
            // give different matrices; every builder method inherits this rule through its order
            // parameter.
            if (order == Matrix3dOrder.Matrix3dOrderPrepend)
            {
                GeoApiMatrix3d.Multiply(ref rhs, ref _data, ref _data);
            }
            else
            {
                GeoApiMatrix3d.Multiply(ref _data, ref rhs, ref _data);
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// 乗算
        /// </summary>
        /// <param name="rhs">行列</param>
        //------------------------------------------------------------
        public void Multiply(Matrix3d rhs, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // rhs must be non-null. Its data is handed on by ref under the same order rule as the
            // struct overload.
            Multiply(ref rhs._data, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 並行移動
        /// </summary>
        /// <param name="vt">並行移動ベクトル</param>
        //------------------------------------------------------------
        public void Translate(Vector3d vt, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // The vector's I, J and K become the X, Y and Z offsets.
            Translate(vt.I, vt.J, vt.K, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 並行移動
        /// </summary>
        /// <param name="offsetX">X軸に対しての移動</param>
        /// <param name="offsetY">Y軸に対しての移動</param>
        /// <param name="offsetZ">Z軸に対しての移動</param>
        //------------------------------------------------------------
        public void Translate(double offsetX, double offsetY, double offsetZ, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // An identity with only the translation row set is a pure shift. Composing it through
            // Multiply adds the shift on the chosen side instead of overwriting DX, DY, DZ, so
            // earlier rotation and scale are kept.
            Matrix3dData mt = Matrix3dData.Identity;
            mt.m41 = offsetX;
            mt.m42 = offsetY;
            mt.m43 = offsetZ;
            Multiply(ref mt, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 一様拡大縮小
        /// </summary>
        /// <param name="scaleX">X軸拡大率</param>
        /// <param name="scaleY">Y軸拡大率</param>
        /// <param name="scaleZ">Z軸拡大率</param>
        //------------------------------------------------------------
        public void Scale(double scaleX, double scaleY, double scaleZ, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // Builds a diagonal scale about the origin. A factor of 1 leaves that axis alone, a
            // negative factor mirrors it, and 0 flattens it, which makes the determinant zero.
            Matrix3dData mt = Matrix3dData.Identity;
            mt.m11 = scaleX;
            mt.m22 = scaleY;
            mt.m33 = scaleZ;
            Multiply(ref mt, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 一様拡大縮小
        /// </summary>
        /// <param name="center">中心点</param>
        /// <param name="scaleX">X軸拡大率</param>
        /// <param name="scaleY">Y軸拡大率</param>
        /// <param name="scaleZ">Z軸拡大率</param>
        //------------------------------------------------------------
        public void ScaleAt(Point3d center, double scaleX, double scaleY, double scaleZ, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // The translation c − s·c keeps the center fixed. With center X = 2 and scaleX = 3,
            // m41 = 2 − 6 = −4, and the center's x maps to 3·2 − 4 = 2, while other points move
            // away from it by the factor.
            Matrix3dData mt = new Matrix3dData(scaleX, 0, 0, 0, scaleY, 0, 0, 0, scaleZ, center.X - scaleX * center.X, center.Y - scaleY * center.Y, center.Z - scaleZ * center.Z);
            Multiply(ref mt, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 回転
        /// </summary>
        /// <param name="axis">回転軸</param>
        /// <param name="radian">回転角[rad]</param>
        //------------------------------------------------------------
        public void Rotate(Vector3d axis, double radian, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // Wraps the radian value in an Angle and hands it to the Angle overload with the same
            // order.
            Rotate(axis, new Angle(radian), order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 回転
        /// </summary>
        /// <param name="axis">回転軸</param>
        /// <param name="ang">回転角</param>
        //------------------------------------------------------------
        public void Rotate(Vector3d axis, Angle ang, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // default(Point3d) is (0, 0, 0), so the axis runs through the origin.
            RotateAt(axis, default(Point3d), ang, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 中心点、軸を指定して回転
        /// </summary>
        /// <param name="axis">回転軸</param>
        /// <param name="center">中心点</param>
        /// <param name="radian">回転角[rad]</param>
        //------------------------------------------------------------
        public void RotateAt(Vector3d axis, Point3d center, double radian, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            RotateAt(axis, center, new Angle(radian), order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 中心点、軸を指定して回転
        /// </summary>
        /// <param name="axis">回転軸</param>
        /// <param name="center">中心点</param>
        /// <param name="ang">回転角</param>
        //------------------------------------------------------------
        public void RotateAt(Vector3d axis, Point3d center, Angle ang, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // Returns without touching the matrix under the guard's conditions, for example an
            // invalid angle or an axis that Normalize cannot scale to unit length, such as a zero
            // axis. axis is a copy of the caller's struct, so normalizing it here leaves the
            // caller's vector unchanged.
            if (!ang.IsValid || ang == Angle.Right || !axis.Normalize())
                return;

            // After the guard, (x, y, z) is a unit axis, so xx + yy + zz = 1. The diagonal and
            // translation formulas below rely on that.
            double x = axis.I, y = axis.J, z = axis.K;
            double xx = x * x, yy = y * y, zz = z * z;
            double yypzz = yy + zz, xxpzz = xx + zz, xxpyy = xx + yy;
            double xy = x * y, xz = x * z, yz = y * z;
            double cenx = center.X, ceny = center.Y, cenz = center.Z;
            double sin = ang.Sin, cos = ang.Cos;
            // cos1 = 1 − cos weights the part along the axis. For a zero angle cos1 = 0 and sin =
            // 0, so the linear part reduces to identity and the translation row to zero.
            double cos1 = 1.0 - cos;

            // yzsin, zxsin and xysin are the center's dot product with the axis minus its x, y and
            // z term respectively. They feed only the translation row.
            double yzsin = ceny * y + cenz * z;
            double zxsin = cenz * z + cenx * x;
            double xysin = cenx * x + ceny * y;
            // The linear part R is the axis–angle rotation in this row layout, and the translation
            // row is c − c·R, so c·R plus the translation gives back c and the center stays fixed.
            // For example, axis (0, 0, 1), 180° and center (1, 0, 0) give m11 = m22 = −1, m33 = 1
            // and m41 = (1·1 − 0)·2 = 2. So x maps to −x + 2, and the center's x = 1 stays 1.
            Matrix3dData mt = new Matrix3dData(
                /* M11 */ xx + yypzz * cos,
                /* M12 */ xy * cos1 + z * sin,
                /* M13 */ xz * cos1 - y * sin,
                /* M21 */ xy * cos1 - z * sin,
                /* M22 */ yy + xxpzz * cos,
                /* M23 */ yz * cos1 + x * sin,
                /* M31 */ xz * cos1 + y * sin,
                /* M32 */ yz * cos1 - x * sin,
                /* M33 */ zz + xxpyy * cos,
                /* M41 */ (cenx * yypzz - x * yzsin) * cos1 + (ceny * z - cenz * y) * sin,
                /* M42 */ (ceny * xxpzz - y * zxsin) * cos1 + (cenz * x - cenx * z) * sin,
                /* M43 */ (cenz * xxpyy - z * xysin) * cos1 + (cenx * y - ceny * x) * sin);
            Multiply(ref mt, order);
        }

        //------------------------------------------------------------
        /// <summary>
        /// シア
        /// </summary>
        /// <param name="shearX">X軸のシア率</param>
        /// <param name="shearY">Y軸のシア率</param>
        /// <param name="shearZ">Z軸のシア率</param>
        //------------------------------------------------------------
        public void Shear(double shearX, double shearY, double shearZ, Matrix3dOrder order = Matrix3dOrder.Matrix3dOrderAppend)
        {
            // shearX fills the off-diagonal entries of the first column (m21, m31), shearY those
            // of the second (m12, m32) and shearZ those of the third (m13, m23). The diagonal
            // stays 1 and there is no translation, so all three at zero gives the identity.
            Matrix3dData mt = new Matrix3dData(1.0, shearY, shearZ, shearX, 1.0, shearZ, shearX, shearY, 1.0, 0.0, 0.0, 0.0);
            Multiply(ref mt, order);
        }

        //--------------------------------------
        // 逆行列
        //--------------------------------------

        //------------------------------------------------------------
        /// <summary>
        /// 行列式を得る
        /// </summary>
        //------------------------------------------------------------
        public double Determinant
        {
            get
            {
                return _data.Determinant;
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// 逆行列化
        /// </summary>
        //------------------------------------------------------------
        public bool Invert()
        {
            // Inverts _data in place. The returned bool is passed on unchanged from
            // Matrix3dData.Invert.
            return _data.Invert();
        }

        //------------------------------------------------------------
        /// <summary>
        /// 逆行列プロパティ
        /// </summary>
        //------------------------------------------------------------
        public Matrix3d Inverse
        {
            get
            {
                // Works on a copy, so this matrix is untouched. The success flag of Invert is not
                // passed on, so a caller that needs it should call Invert on its own copy.
                Matrix3d dst = new Matrix3d(this);
                dst.Invert();
                return dst;
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// 点の配列配列処理
        /// </summary>
        /// <param name="pts">点の配列(変換結果ともなる)</param>
        //--------------------------------------------------
        public void Transform(Point3d[] pts)
        {
            // A null array is ignored. Each element is rewritten in place through its array slot,
            // which can be passed by ref directly.
            if (pts == null)
                return;
            for (int i = 0; i < pts.Length; i++)
            {
                GeoApiMatrix3d.MultiplyPoint(ref _data, ref pts[i]);
            }
        }

        //--------------------------------------------------
		/// <summary>
		/// 点の配列配列処理
		/// </summary>
		/// <param name="pts">点の配列(変換結果ともなる)</param>
		//--------------------------------------------------
		public void Transform(IList<Point3d> pts)
		{
			if (pts == null || pts.Count == 0)
				return;

			for (int i = 0; i < pts.Count; ++i)
			{
                // A list indexer returns a copy of the struct and cannot be passed by ref. The
                // point therefore goes through temp and is written back; without the write-back
                // the list would keep its old values.
                var temp = pts[i];
				GeoApiMatrix3d.MultiplyPoint( ref _data, ref temp );
				pts[i] = temp;
			}
		}

        //--------------------------------------------------
        /// <summary>
        /// 点の変換処理
        /// </summary>
        /// <param name="pt">点(変換結果ともなる)</param>
        //--------------------------------------------------
        public void Transform(ref Point3d pt)
        {
            GeoApiMatrix3d.MultiplyPoint(ref _data, ref pt);
        }

        //--------------------------------------------------
        /// <summary>
        /// 点の変換処理
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <param name="z">Z座標</param>
        //--------------------------------------------------
        public void TransformPoint(ref double x, ref double y, ref double z)
        {
            // Applies the same point transform to three separate coordinates, each updated in
            // place.
            GeoApiMatrix3d.MultiplyPoint(ref _data, ref x, ref y, ref z);
        }

        //--------------------------------------------------
        /// <summary>
        /// 点の配列変換処理
        /// </summary>
        /// <param name="pts">点の配列</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
		public IList<Point3d> Transform(IList<Point2d> pts)
		{
			// A null list yields the shared empty array rather than null. A non-null list gives a
			// new array, with each 2D point placed at z = 0 and then transformed, leaving the
			// input list as it was.
			if (pts == null)
				return _emptyPts;

            Point3d[] dst = new Point3d[pts.Count];
            for (int i = 0; i < pts.Count; ++i)
                dst[i] = new Point3d(pts[i]);

            Transform(dst);
            return dst;
		}

        /// <summary>
        /// This zero-length array is returned by Transform(IList&lt;Point2d&gt;) for every null
        /// input, so the same instance comes back each time.
        /// </summary>
        static Point3d[] _emptyPts = new Point3d[0];

        //--------------------------------------------------
        /// <summary>
        /// 点の変換処理
        /// </summary>
        /// <param name="pt2d">点</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
        public Point3d Transform(Point2d pt2d)
        {
            // The 2D point is placed at z = 0 before the 3D transform, and the full 3D result is
            // returned with its z kept.
            Point3d pt = new Point3d(pt2d);
            Transform(ref pt);
            return pt;
        }

        //--------------------------------------------------
        /// <summary>
        /// ベクトルの配列配列処理
        /// </summary>
        /// <param name="vts">ベクトルの配列(変換結果ともなる)</param>
        //--------------------------------------------------
        public void Transform(Vector3d[] vts)
        {
            // A null array is ignored, and vectors are rewritten in place through MultiplyVector
            // instead of MultiplyPoint.
            if (vts == null)
                return;
            for (int i = 0; i < vts.Length; i++)
            {
                GeoApiMatrix3d.MultiplyVector(ref _data, ref vts[i]);
            }
        }

        //--------------------------------------------------
		/// <summary>
		/// ベクトルの配列変換処理
		/// </summary>
		/// <param name="vts">ベクトルの配列(変換結果ともなる)</param>
		//--------------------------------------------------
		public void Transform(IList<Vector3d> vts)
		{
			if (vts == null || vts.Count == 0)
				return;

			for (int i = 0; i < vts.Count; ++i)
			{
                // Uses the same copy and write-back as the point list, because a list element
                // cannot be passed by ref.
                var temp = vts[i];
                GeoApiMatrix3d.MultiplyVector( ref _data, ref temp );
				vts[i] = temp;
			}
		}

        //--------------------------------------------------
        /// <summary>
        /// ベクトルの変換処理
        /// </summary>
        /// <param name="vt">ベクトル(変換結果ともなる)</param>
        //--------------------------------------------------
        public void Transform(ref Vector3d vt)
        {
            // Transforms vt in place with the vector form of the multiply.
            GeoApiMatrix3d.MultiplyVector(ref _data, ref vt);
        }

        //--------------------------------------------------
        /// <summary>
        /// ベクトルの変換処理
        /// </summary>
        /// <param name="i">I座標</param>
        /// <param name="j">J座標</param>
        /// <param name="k">K座標</param>
        //--------------------------------------------------
        public void TransformVector(ref double i, ref double j, ref double k)
        {
            GeoApiMatrix3d.MultiplyVector(ref _data, ref i, ref j, ref k);
        }

        //--------------------------------------------------
        /// <summary>
        /// ベクトルの配列変換処理
        /// </summary>
        /// <param name="vts">ベクトルの配列</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
		public IList<Vector3d> Transform(IList<Vector2d> vts)
		{
			// Unlike the Point2d list overload, a null list gets a new empty array on each call.
			if (vts == null)
				return new Vector3d[0];

            Vector3d[] dst = new Vector3d[vts.Count];
            for (int i = 0; i < vts.Count; ++i)
                dst[i] = new Vector3d(vts[i]);

            Transform(dst);
            return dst;
		}

        //--------------------------------------------------
        /// <summary>
        /// ベクトルの変換処理
        /// </summary>
        /// <param name="vt2d">ベクトル</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
        public Vector3d Transform(Vector2d vt2d)
        {
            // The 2D vector gets K = 0 before the transform, and the 3D result is returned.
            Vector3d vt = new Vector3d(vt2d);
            Transform(ref vt);
            return vt;
        }

        //--------------------------------------------------
        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns>文字列化された行列</returns>
        //--------------------------------------------------
        public override string ToString()
        {
            // The text comes from Matrix3dData.ToString; FromString reads text through
            // Matrix3dData.FromString.
            return _data.ToString();
        }

        //--------------------------------------------------
        /// <summary>
        /// 文字列をパースして行列情報に変換する
        /// </summary>
        /// <param name="str">パースする文字列</param>
        /// <returns>変換結果</returns>
        //--------------------------------------------------
        public static Matrix3d FromString(string str)
        {
            // A null result from the struct parser becomes a null Matrix3d. Otherwise the parsed
            // value is copied into a new instance.
            Matrix3dData? result = Matrix3dData.FromString(str);
            if (result == null)
                return null;
            Matrix3dData data = result.Value;
            return new Matrix3d(ref data);
        }

        //--------------------------------------------------
        /// <summary>
        /// 行列が等しいかどうか
        /// </summary>
        /// <param name="rhs">行列</param>
        /// <returns>行列が等しい場合はtrue。逆はfalse</returns>
        //--------------------------------------------------
        public bool IsMatrixEqual(Matrix3d rhs)
        {
            // A null rhs is treated as identity, so an identity matrix compares equal to null. The
            // test uses Matrix3dData's == operator.
            return _data == (rhs == null ? Matrix3dData.Identity : rhs._data);
        }

        //------------------------------------------------------------
        /// <summary>
        /// 視野行列を取得
        /// </summary>
        /// <param name="pos">視点座標</param>
        /// <param name="lookDir">視線方向</param>
        /// <param name="upDir">上方向ベクトル</param>
        /// <returns>視野行列</returns>
        //------------------------------------------------------------
        public static Matrix3d LookAt(Point3d pos, Vector3d lookDir, Vector3d upDir)
        {
            // The view's Z axis points opposite the look direction.
            Vector3d zdir = -lookDir;
            zdir.Normalize();

            // The X axis is upDir × zdir. If upDir is parallel to lookDir, that cross product is
            // zero, Normalize fails and leaves it zero, and ydir below becomes zero as well.
            Vector3d xdir = upDir.Cross(zdir);
            xdir.Normalize();

            // ydir = zdir × xdir completes the frame. With both inputs unit length and
            // perpendicular it is already unit length, so it is not normalized.
            Vector3d ydir = zdir.Cross(xdir);

            // tx, ty and tz are the negated projections of pos on each new axis. The axes fill the
            // columns of the linear part, so pos transformed with the translation row added lands
            // on the origin, e.g. pos·xdir + tx = 0.
            Vector3d v = (Vector3d)pos;
            double tx = -xdir.Dot(v);
            double ty = -ydir.Dot(v);
            double tz = -zdir.Dot(v);

            return new Matrix3d(
                xdir.I, ydir.I, zdir.I,
                xdir.J, ydir.J, zdir.J,
                xdir.K, ydir.K, zdir.K,
                tx, ty, tz);
        }

        //------------------------------------------------------------
        /// <summary>
        /// クォータニオンに変換する
        /// </summary>
        //------------------------------------------------------------
        public Quaternion3d GetQuaternion()
        {
            double x, y, z, w;
            // The struct computes the four quaternion components into out variables, which are
            // then packed into a Quaternion3d.
            _data.GetQuaternion(out x, out y, out z, out w);
            return new Quaternion3d(x, y, z, w);
        }

        //------------------------------------------------------------
        /// <summary>
        /// クォータニオンから変換する
        /// </summary>
        //------------------------------------------------------------
        public static Matrix3d FromQuaternion(Quaternion3d q)
        {
            return new Matrix3d(new Matrix3dData(q));
        }

        //------------------------------------------------------------
        /// <summary>
        /// スケールXを得る（非均等スケーリングの場合は近似値）
        /// </summary>
        //------------------------------------------------------------
        public double ScaleX
        {
            // Gives the length of the first row. When the 3×3 part is a diagonal scale applied
            // before a rotation, each row is a rotated unit vector times its factor, so row (0, 2,
            // 0) gives 2. A negative factor comes back positive.
            get { return new Vector3d(M11, M12, M13).Length; }
        }

        //------------------------------------------------------------
        /// <summary>
        /// スケールYを得る（非均等スケーリングの場合は近似値）
        /// </summary>
        //------------------------------------------------------------
        public double ScaleY
        {
            // Computed the same way as ScaleX, on the second row.
            get { return new Vector3d(M21, M22, M23).Length; }
        }

        //------------------------------------------------------------
        /// <summary>
        /// スケールZを得る（非均等スケーリングの場合は近似値）
        /// </summary>
        //------------------------------------------------------------
        public double ScaleZ
        {
            // Computed the same way as ScaleX, on the third row.
            get { return new Vector3d(M31, M32, M33).Length; }
        }

        //------------------------------------------------------------
        /// <summary>
        /// offset, scale, quaternionの成分配列で返す。
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="scale"></param>
        /// <param name="q"></param>
        //------------------------------------------------------------
        public void GetComponents(out Vector3d offset, out Vector3d scale, out Quaternion3d q)
        {
            // offset starts as the raw translation row and is converted below.
            offset = new Vector3d(DX, DY, DZ);
            scale = new Vector3d(ScaleX, ScaleY, ScaleZ);

            // Dividing each row by its length leaves the rotation part for the quaternion, and the
            // translation row is set to zero. A zero-length row gives a scale of 0, and the
            // divisions then produce non-finite entries.
            Matrix3d mtQ = new Matrix3d(M11 / scale.I, M12 / scale.I, M13 / scale.I,
                                        M21 / scale.J, M22 / scale.J, M23 / scale.J,
                                        M31 / scale.K, M32 / scale.K, M33 / scale.K,
                                        0, 0, 0);
            q = mtQ.GetQuaternion();

            // The rotation is undone with the inverse, then each component is divided by its scale
            // factor. Example: no rotation, every row of length 2 and DX = 2 give scale (2, 2, 2)
            // and offset (1, 0, 0).
            mtQ.Invert();
            mtQ.Transform(ref offset);
            offset.I /= scale.I;
            offset.J /= scale.J;
            offset.K /= scale.K;
        }

        //------------------------------------------------------------
        /// <summary>
        /// offset, scale, quaternionの成分から行列を構築する。
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="scale"></param>
        /// <param name="q"></param>
        //------------------------------------------------------------
        public static Matrix3d FromComponents(Vector3d offset, Vector3d scale, Quaternion3d q)
        {
            // Prepend places each new matrix as the first operand of Multiply. Starting from the
            // rotation, adding scale and then translation therefore yields translation · scale ·
            // rotation.
            Matrix3d mt = FromQuaternion(q);
            mt.Scale(scale.I, scale.J, scale.K, Matrix3dOrder.Matrix3dOrderPrepend);
            mt.Translate(offset, Matrix3dOrder.Matrix3dOrderPrepend);
            return mt;
        }

        //--------------------------------------------------
        /// <summary>
        /// 乗算演算子
        /// </summary>
        /// <param name="lhs">左辺</param>
        /// <param name="rhs">右辺</param>
        /// <returns>結果</returns>
        //--------------------------------------------------
        public static Matrix3d operator *(Matrix3d lhs, Matrix3d rhs)
        {
            // A null operand makes the other operand itself the result, not a copy, so later
            // changes to the result also change that operand; both null gives null. Otherwise lhs
            // is copied and rhs appended, leaving both inputs unchanged.
            if (lhs == null)
                return rhs;
            if (rhs == null)
                return lhs;
            Matrix3d mt = new Matrix3d(lhs);
            mt.Multiply(rhs, Matrix3dOrder.Matrix3dOrderAppend);
            return mt;
        }

    }
}
