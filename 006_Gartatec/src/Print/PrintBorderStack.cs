/*
 * Extends a stack element with four optional borders: rows at the top and bottom, and stacks at
 * the left and right. Each border gets this object as its parent when it is assigned. Copying
 * clones each present border together with its children, so a copy never shares border objects
 * with its source. XML persistence stores each border as a named child element after the base
 * stack's own data and reads the borders back the same way.
 */
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Print
{
    /// <summary>
    /// 对象，上下左右四边都有边框。
    /// 只有Width有效
    /// </summary>
    /// <remarks>
    /// （2016.10.15）边框数据用于拆分页面后，上下页面的连接，拆分时各边框分别
    /// 线附加到拆分成的相应元素上。
    /// </remarks>
    public abstract class PrintBorderStack : PrintStack
    {
        #region 内部变量
        /// <summary>
        /// Each border is reached through its property, whose setter also sets the border's Parent
        /// to this stack.
        /// </summary>
        private PrintRow _topBorder = null;
        private PrintRow _bottomBorder = null;
        private PrintStack _leftBorder = null;
        private PrintStack _rightBorder = null;
        #endregion

        #region 构造
        public PrintBorderStack()
        {
        }

        protected PrintBorderStack(PrintBorderStack rhs, bool withChildren)
            : base(rhs, withChildren)
        {
            // Assigning through the properties rather than the fields is what points each cloned
            // border's Parent at the new copy.
            TopBorder = rhs.TopBorder == null ? null : rhs.TopBorder.Clone(true) as PrintRow;
            BottomBorder = rhs.BottomBorder == null ? null : rhs.BottomBorder.Clone(true) as PrintRow;
            LeftBorder = rhs.LeftBorder == null ? null : rhs.LeftBorder.Clone(true) as PrintStack;
            RightBorder = rhs.RightBorder == null ? null : rhs.RightBorder.Clone(true) as PrintStack;
        }
        #endregion

        #region 属性
        public PrintRow TopBorder
        {
            get { return _topBorder; }
            set
            {
                // Assigning null only drops the reference; the previous border's Parent is left as
                // it was.
                _topBorder = value;
                if (_topBorder != null)
                    _topBorder.Parent = this;
            }
        }

        public PrintRow BottomBorder
        {
            get { return _bottomBorder; }
            set
            {
                _bottomBorder = value;
                if (_bottomBorder != null)
                    _bottomBorder.Parent = this;
            }
        }

        public PrintStack LeftBorder
        {
            get { return _leftBorder; }
            set 
            {
                _leftBorder = value; 
                if (_leftBorder != null)
                    _leftBorder.Parent = this;
            }
        }

        public PrintStack RightBorder
        {
            get { return _rightBorder; }
            set 
            {
                _rightBorder = value;
                if (_rightBorder != null)
                    _rightBorder.Parent = this;
            }
        }
        #endregion

        #region IXmlable
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // Each child element is cast with as, so an element of the wrong type becomes a null
            // border instead of throwing.
            TopBorder= XmlToolkit.FromChildElement(xmlEle, cnt, "TopBorder") as PrintRow;
            BottomBorder = XmlToolkit.FromChildElement(xmlEle, cnt, "BottomBorder") as PrintRow;

            LeftBorder = XmlToolkit.FromChildElement(xmlEle, cnt, "LeftBorder") as PrintStack;
            RightBorder = XmlToolkit.FromChildElement(xmlEle, cnt, "RightBorder") as PrintStack;
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            XmlToolkit.ToChildElement(xmlEle, cnt, "TopBorder", TopBorder);
            XmlToolkit.ToChildElement(xmlEle, cnt, "BottomBorder", BottomBorder);

            XmlToolkit.ToChildElement(xmlEle, cnt, "LeftBorder", LeftBorder);
            XmlToolkit.ToChildElement(xmlEle, cnt, "RightBorder", RightBorder);
        }
        #endregion
    }
}
