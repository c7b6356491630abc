/*
 * Small XML-serializable record of an HTML form's type and identifier, stored as two attributes:
 * formType as an integer and formId as text.
 */
using System.Xml;

using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
    [Xmlable("HtmlFormInfo", IsUnique = true)]
    public class HtmlFormInfo : IHtmlFormInfo
    {
        public HtmlFormInfo() { }

        #region IHtmlFormInfo Members
        public HtmlFormType FormType
        {
            get { return this._formType; }
            set { this._formType = value; }
        }
        public string FormId
        {
            get { return this._formId; }
            set { this._formId = value; }
        }
        #endregion

        #region IXmlable Members
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // A missing formType attribute keeps the current value as the default. A missing
            // formId becomes an empty string, which is what XmlElement.GetAttribute returns for
            // absent attributes.
            _formType = (HtmlFormType)xmlEle.GetInt32Attribute("formType", (int)_formType);
            _formId = xmlEle.GetAttribute("formId");
        }
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("formType", (int)_formType);
            xmlEle.SetAttribute("formId", _formId);
        }
        #endregion

        #region private
        private HtmlFormType _formType;
        private string _formId;
        #endregion
    }
}
