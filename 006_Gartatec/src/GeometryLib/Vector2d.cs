/*
 * A mutable two-component vector with arithmetic operators, equality through GeoMath.AreGeoEqual,
 * length and normalization, cross and dot products, angle queries and in-place rotation.
 * Normalize, SetLength, Rotate, TurnLeft, TurnRight and Reverse change the struct itself, while
 * Normalized returns a changed copy. Angles come either as Angle values or as radians. The radian
 * queries use Math.Atan2 and shift negative results by 2π into the range 0 to 2π.
 */
using System;
using System.Text;

namespace Gartatec.GeometryLib{
    /// <summary>
    /// 二维向量
    /// </summary>
    public struct Vector2d{
        private double _i;
        private double _j;

        /// <summary>
        /// 向上的单位向量
        /// </summary>
        public static Vector2d NormalUp{
            get { return new Vector2d(0, 1); }
        }

        /// <summary>
        /// 向右的单位向量
        /// </summary>
        public static Vector2d NormalRight{
            get { return new Vector2d(1, 0); }
        }

        /// <summary>
        /// 向下的单位向量
        /// </summary>
        public static Vector2d NormalDown{
            get { return new Vector2d(0, -1); }
        }

        /// <summary>
        /// 向左的单位向量
        /// </summary>
        public static Vector2d NormalLeft{
            get { return new Vector2d(-1, 0); }
        }

        /// <summary>
        /// 构造向量
        /// </summary>
        public Vector2d(double i, double j){
            _i = i;
            _j = j;
        }

        /// <summary>
        /// 构造向量
        /// </summary>
        public Vector2d(Point2d from, Point2d to){
            // The vector points from from to to: (1,1) to (4,5) gives (3,4).
            _i = to.X - from.X;
            _j = to.Y - from.Y;
        }

        /// <summary>
        /// 构造向量
        /// </summary>
        public Vector2d(double len, Angle ang){
            _i = len * ang.Cos;
            _j = len * ang.Sin;
        }

        /// <summary>
        /// 从向量到点的强制转换
        /// </summary>
        public static explicit operator Point2d(Vector2d vt){
            return new Point2d(vt.I, vt.J);
        }

        /// <summary>
        /// 从向量到角度的强制转换
        /// </summary>
        public static explicit operator Angle(Vector2d vt){
            return new Angle(vt);
        }

        /// <summary>
        /// 加法
        /// </summary>
        public static Vector2d operator +(Vector2d v1, Vector2d v2){
            return new Vector2d(v1._i + v2._i, v1._j + v2._j);
        }

        /// <summary>
        /// 减法
        /// </summary>
        public static Vector2d operator -(Vector2d v1, Vector2d v2){
            return new Vector2d(v1._i - v2._i, v1._j - v2._j);
        }

        /// <summary>
        /// 求反
        /// </summary>
        public static Vector2d operator -(Vector2d vt){
            return new Vector2d(-vt._i, -vt._j);
        }

        /// <summary>
        /// 乘以常量
        /// </summary>
        public static Vector2d operator *(Vector2d vt, double scale){
            return new Vector2d(vt._i * scale, vt._j * scale);
        }

        /// <summary>
        /// 除以常量
        /// </summary>
        public static Vector2d operator /(Vector2d vt, double scale){
            return new Vector2d(vt._i / scale, vt._j / scale);
        }

        /// <summary>
        /// 对比大小
        /// </summary>
        public static bool operator ==(Vector2d vt1, Vector2d vt2){
            // Components are compared through GeoMath.AreGeoEqual, not with exact equality.
            return GeoMath.AreGeoEqual(vt1._i, vt2._i)
                && GeoMath.AreGeoEqual(vt1._j, vt2._j);
        }

        /// <summary>
        /// 对比大小
        /// </summary>
        public static bool operator !=(Vector2d vt1, Vector2d vt2){
            return !(vt1 == vt2);
        }

        /// <summary>
        /// 在X方向的投影
        /// </summary>
        public double I{
            get { return _i; }
            set { _i = value; }
        }

        /// <summary>
        /// 在Y方向的投影
        /// </summary>
        public double J{
            get { return _j; }
            set { _j = value; }
        }

        /// <summary>
        /// 长度的平方
        /// </summary>
        public double LengthSquare{
            get { return _i * _i + _j * _j; }
        }

        /// <summary>
        /// 长度
        /// </summary>
        public double Length{
            get { return Math.Sqrt(_i * _i + _j * _j); }
        }

        /// <summary>
        /// 归一化，返回假表示失败（无法归一化）
        /// </summary>
        public bool Normalize(){
            // For the zero vector both quotients are 0/0, which is NaN, so IsFinite fails and the
            // vector is left unchanged with false returned.
            double length = Length;
            double newI = _i / length;
            double newJ = _j / length;
            if (!GeoMath.IsFinite(newI) || !GeoMath.IsFinite(newJ))
                return false;
            _i = newI;
            _j = newJ;
            return true;
        }

        /// <summary>
        /// 得到一个归一化的向量(长度为1)
        /// </summary>
        public Vector2d Normalized{
            get{
                // Normalize's result is ignored, so a vector that cannot be normalized comes back
                // as an unchanged copy rather than with length 1.
                Vector2d vt = this;
                vt.Normalize();
                return vt;
            }
        }

        /// <summary>
        /// 叉积
        /// </summary>
        public double Cross(Vector2d rhs) {
            // Positive when rhs lies counter-clockwise of this: (1,0)×(0,1) = 1.
            return _i * rhs._j - _j * rhs._i;
        }
        /// <summary>
        /// 点积
        /// </summary>
        public double Dot(Vector2d rhs) {
            return _i * rhs._i + _j * rhs._j;
        }

        /// <summary>
        /// 将this左旋转差vt所经过的角度，返回的角的范围是-PI到PI
        /// </summary>
        public Angle AngleTo(Vector2d vt){
            //注意：angle构造是绕当前方向进行左旋
            Angle ang = new Angle(vt);
            //如果this本身是绕顺时针方向旋转的，应该左旋到达vt的角应该小于0
            ang -= new Angle(this);
            return ang;
        }

        /// <summary>
        /// 将this左旋转差vt所经过的角度，返回的角的范围是-PI到PI
        /// </summary>
        /// <param name="vt"></param>
        /// <returns></returns>
        public Angle AngleToLeft(Vector2d vt){
            return AngleTo(vt);
        }

        /// <summary>
        /// 将this右旋转差vt所经过的角度，返回的角的范围是-PI到PI
        /// </summary>
        public Angle AngleToRight(Vector2d vt){
            //注意：angle构造是绕当前方向进行左旋
            Angle ang = new Angle(this);
            ang -= new Angle(vt);
            return ang;
        }

        /// <summary>
        /// 沿着逆时针从this向量旋转到vt所转过的角度的弧度，返回的弧度范围是0到2PI
        /// </summary>
        public double RadianTo(Vector2d vt){
            // Atan2 of cross and dot gives the signed angle in -π..π, and negatives gain 2π. From
            // (1,0) to (0,-1): cross is -1 and dot is 0, so atan2 gives -π/2, which is returned as
            // 3π/2.
            double re = Math.Atan2(Cross(vt), Dot(vt));
            return re < 0 ? re + Math.PI * 2 : re;
        }

        /// <summary>
        /// 将this左旋转差vt所经过的角度，返回的角的范围是0-2PI
        /// </summary>
        /// <param name="vt"></param>
        /// <returns></returns>
        public double RadianToLeft(Vector2d vt){
            return RadianTo(vt);
        }

        /// <summary>
        /// 将this右旋转差vt所经过的角度，返回的角的范围是0-2PI
        /// </summary>
        public double RadianToRight(Vector2d vt){
            // Swapping the operands measures the clockwise turn: from (1,0) to (0,-1) gives π/2.
            return vt.RadianTo(this);
        }

        /// <summary>
        /// 得到该向量的角度
        /// </summary>
        public Angle Angle{
            get { return (Angle)this; }
        }

        /// <summary>
        /// 得到向量的弧度，返回范围：0-2PI
        /// </summary>
        public double Radian{
            get{
                double re = System.Math.Atan2(J, I);
                return re < 0 ? re + Math.PI * 2 : re;
            }
        }

        /// <summary>
        /// 设置向量的长度，首先会归一化向量
        /// </summary>
        /// <param name="len">新的长度</param>
        /// <returns>归一化失败则返回false</returns>
        public bool SetLength(double len) {
            // A zero vector fails here and is left unchanged. Otherwise the unit vector is scaled,
            // so a negative len flips the direction.
            if (!Normalize())
                return false;
            _i *= len;
            _j *= len;
            return true;
        }

        /// <summary>
        /// 基于角度和长度直接设置向量，不论是否已经归一化，也不会失败
        /// </summary>
        public void SetByLengthRadian(double len,double radian){
          _i = len * Math.Cos(radian);
          _j = len * Math.Sin(radian);
        }

        /// <summary>
        /// 基于角度和长度直接设置向量，不论是否已经归一化
        /// </summary>
        /// <returns>表示角度是否有效</returns>
        public bool SetByLengthAngle(double len, Angle ang) {
            if (!ang.IsValid)
                return false;
            _i = len * ang.Cos;
            _j = len * ang.Sin;
            return true;
        }

        /// <summary>
        /// 旋转向量
        /// </summary>
        /// <param name="radian">绕当前方向左旋转的角度,负值表示右旋</param>
        public void Rotate(double radian){
            // oldI keeps the original i, because _i is overwritten before _j is computed. sinB
            // holds Math.Cos and cosB holds Math.Sin, giving i' = i·cos − j·sin and j' = i·sin +
            // j·cos; rotating (1,0) by π/2 gives (0,1).
            double oldI = _i;
            double sinB = System.Math.Cos(radian);
            double cosB = System.Math.Sin(radian);
            _i = sinB * _i - cosB * _j;
            _j = cosB * oldI + sinB * _j;
        }

        /// <summary>
        /// 旋转向量
        /// </summary>
        /// <param name="ang">绕当前方向左旋转的角度,角度无效返回false</param>
        public bool Rotate(Angle ang){
            if (!ang.IsValid)
                return false;
            double oldI = _i;
            _i = ang.Cos * _i - ang.Sin * _j;
            _j = ang.Sin * oldI + ang.Cos * _j;
            return true;
        }

        /// <summary>
        /// 相当于旋转90度
        /// </summary>
        public void TurnLeft(){
            // (i,j) becomes (-j,i), a quarter turn counter-clockwise: (1,0) becomes (0,1).
            double oldI = _i;
            _i = -_j;
            _j = oldI;
        }

        /// <summary>
        /// 相当于旋转90度
        /// </summary>
        public void TurnRight(){
            // (i,j) becomes (j,-i), a quarter turn clockwise: (1,0) becomes (0,-1).
            double oldI = _i;
            _i = _j;
            _j = -oldI;
        }

        /// <summary>
        /// 相当于调转180度
        /// </summary>
        public void Reverse(){
            _i = -_i;
            _j = -_j;
        }

        /// <summary>
        /// 用于记录日志, 可以使用FromString反向解析回来
        /// </summary>
        public override string ToString(){
            StringBuilder sb = new StringBuilder(GeoMath.ToString(_i));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_j));
            return sb.ToString();
        }

        /// <summary>
        /// 用于记录日志, 可以使用ToString反向解析回来
        /// </summary>
        public static Vector2d? FromString(string str){
            if (string.IsNullOrEmpty(str))
                return null;
            try{
                // Splits at the first comma, matching the two-field ToString; any exception is
                // logged and null is returned.
                int index = str.IndexOf(',');
                if (index == -1)
                    return null;
                double i = GeoMath.ToDouble(str.Substring(0, index));
                double j = GeoMath.ToDouble(str.Substring(index + 1));
                return new Vector2d(i, j);
            }catch (Exception ex){
                LogGeo.LogWarn("Vector2d.FromString", ex);
            }
            return null;
        }
    }//Vector2d
}
