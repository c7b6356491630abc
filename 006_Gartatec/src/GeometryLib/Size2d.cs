/*
 * An immutable width and height pair whose constructor rejects negative values with
 * ArgumentException. ToString writes the two values separated by a comma, and FromString reads
 * them back, returning null rather than throwing on bad input.
 */
using System;
using System.Text;

namespace Gartatec.GeometryLib{
    /// <summary>
    /// 尺寸（不可变）
    /// </summary>
    public struct Size2d{
        private readonly double _width;
        private readonly double _height;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Size2d(double width, double height){
            if (width < 0 || height < 0)
                throw new ArgumentException("Width and Height cannot be negative.");
            _width = width;
            _height = height;
        }

        /// <summary>
        /// 宽度
        /// </summary>
        public double Width{
            get { return _width; }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public double Height{
            get { return _height; }
        }

        /// <summary>
        /// 转换为字符串，用于记录日志，可以使用FromString反向解析回来
        /// </summary>
        public override string ToString(){
            StringBuilder sb = new StringBuilder(GeoMath.ToString(_width));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_height));
            return sb.ToString();
        } 

        /// <summary>
        /// ToString的反向操作，从字符串解析成对象
        /// </summary>
        public static Size2d? FromString(string str){
            if (string.IsNullOrEmpty(str))
                return null;
            try{
                // Splits at the first comma: "1.5,2" gives width 1.5 and height 2.
                int index = str.IndexOf(',');
                if (index == -1)
                    return null;
                double width = GeoMath.ToDouble(str.Substring(0, index));
                double height = GeoMath.ToDouble(str.Substring(index + 1));
                return new Size2d(width, height);
            }catch (Exception ex){
                // Catches any exception from parsing or from the constructor, so "-1,2" logs a
                // warning and gives null.
                LogGeo.LogWarn("Size2d.FromString", ex);
            }
            return null;
        }
    }
}
