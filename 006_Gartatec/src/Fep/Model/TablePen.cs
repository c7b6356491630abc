/*
 * Describe one table line by its style, thickness, color and dash rate, and convert it to and from
 * XML attributes and IModelPen values. The four fields are fixed after construction or FromXml,
 * and FromXml leaves them unchanged only in the sense that missing attributes fall back to the
 * same defaults as the field initializers. Equality and hashing compare thickness and dash rate
 * only to one decimal place.
 */
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// ieModel中表格线的定义
    /// </summary>
    [Xmlable("TablePen", IsUnique = true)]
    public class TablePen : IXmlable , IModelPen
    {
        ModelPenStyle _style = ModelPenStyle.Solid;
        double _thickness = 1.0;
        uint _color = 0xff000000;
        double _dashRate = 1.0;


        #region 构造函数
        /// <summary>
        /// 缺省Pen,用于XmlLoad
        /// </summary>
        public TablePen() {
        }
        /// <summary>
        /// 构造ModelPen from IModelPen,
        /// 如果IModelPen是null, 则还是缺省的
        /// </summary>
        /// <param name="mp"></param>
        public TablePen(IModelPen mp) {
            if( mp != null){
                _style      = mp.Style;
                _thickness = mp.Thickness;
                _color     = mp.Color;
                _dashRate  = mp.DashRate;
            }
        }
        /// <summary>
        ///  普通构造函数
        /// </summary>
        public TablePen(ModelPenStyle style, double thickness, uint color, double dashRate) {
            _style = style;
            _thickness = thickness;
            _color = color;
            _dashRate = dashRate;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 线的类型 : 实线, 虚线,点线..
        /// </summary>
        public ModelPenStyle Style {
            get { return _style; }
        }
        /// <summary>
        /// 线的粗细
        /// </summary>
        public double Thickness {
            get { return _thickness; }
        }
        /// <summary>
        /// 线的颜色
        /// </summary>
        public uint Color {
            get { return _color; }
        }
        /// <summary>
        /// 虚线显示参数
        /// </summary>
        public double DashRate {
            get { return _dashRate; }
        }
        #endregion

        #region Xmlable
        /// <summary>
        /// 从xml文件读取
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt) {
            //style
            _style = xmlEle.GetEnumAttribute<ModelPenStyle>("style", ModelPenStyle.Solid);
            // These fallbacks match the field initializers, so an element with no attributes loads
            // the same pen as the default constructor.
            _thickness = xmlEle.GetDoubleAttribute("thickness", 1);
            _color = xmlEle.GetUInt32Attribute("color", 0xff000000);
            _dashRate = xmlEle.GetDoubleAttribute("dashRate", 1);
        }
        /// <summary>
        /// 输出到xml文件
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt) {
            //style
            xmlEle.SetEnumAttribute("style", _style, ModelPenStyle.Solid);
            // Each default passed here is the same one FromXml falls back to, so a saved pen reads
            // back with the same values.
            xmlEle.SetAttribute("thickness", _thickness, 1);
            xmlEle.SetAttribute("color", _color, 0xff000000);
            xmlEle.SetAttribute("dashRate", _dashRate, 1);
        }
        #endregion

        #region overrides
        /// <summary>
        /// A null pen gives a pen with the default values, as the IModelPen constructor does.
        /// </summary>
        static public TablePen FromModelPen(IModelPen pen) {
            return new TablePen(pen);
        }
        /// <summary>
        /// Builds a ModelPen bound to the given shape from these four values.
        /// </summary>
        public ModelPen ToModelPen(IShape shape) {
            return new ModelPen(shape, _style, _thickness, _color, _dashRate);
        }
        /// <summary>
        /// Thickness and dash rate are compared after PenDbl2Int, so 1.04 and 1.09 both become 10
        /// and count as equal, while 1.0 and 1.1 become 10 and 11 and differ.
        /// </summary>
        public override bool Equals(object o) {
            TablePen rhs = o as TablePen;
            if (rhs == null) return false;
            else if ((object)this == (object)rhs) return true;
            else return Style == rhs.Style
                    && PenDbl2Int(Thickness) == PenDbl2Int(rhs.Thickness)
                    && Color == rhs.Color
                    && PenDbl2Int(DashRate) == PenDbl2Int(rhs.DashRate);
        }
        /// <summary>
        /// The cast truncates toward zero after scaling by 10, so 0.19 gives 1 and -0.19 gives -1.
        /// </summary>
        static int PenDbl2Int(double dbl) {
            return (int)(dbl * 10);
        }
        /// <summary>
        /// Hashes the same quantized values that Equals compares, so pens that Equals treats as
        /// equal get the same hash.
        /// </summary>
        public override int GetHashCode() {
            int result = 17;
            result = result * 31 + (int)_style;
            result = result * 31 + PenDbl2Int(_thickness);
            result = result * 31 + (int)_color;
            result = result * 31 + PenDbl2Int(_dashRate);
            return result;
        }
        #endregion
    }
}
