/*
 * Describes one extra cloud link: a label, a partial URL, a description, an auto-login flag and a
 * link type. Each value is read-only after construction and is round-tripped through the
 * attributes of a single XML element. The parameterless constructor leaves everything unset for
 * FromXml to fill. The value constructors set every field, and the four-argument form defaults the
 * type to Project.
 */
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.M2CloudData
{
	[Xmlable("m2CloudSpecifyUrl", IsUnique = true)]
	public sealed class M2CloudSpecifyUrl : IXmlable
	{
		public M2CloudSpecifyUrl() { }
		public M2CloudSpecifyUrl(string label, string targetUrl, string description, bool isAutoLogin) : this(label, targetUrl, description, isAutoLogin, M2CloudSpecifyUrlType.Project) { }
		public M2CloudSpecifyUrl(string label, string targetUrl, string description, bool isAutoLogin, M2CloudSpecifyUrlType urlType)
		{
			_label = label;
			_partialUrl = targetUrl;
			_description = description;
			_isAutoLogin = isAutoLogin;
			_urlType = urlType;
		}
		private string _label;
		private string _description;
		private M2CloudSpecifyUrlType _urlType;
		private string _partialUrl;
		private bool _isAutoLogin;

		public string Label
		{
			get { return _label; }
		}
		public string Description
		{
			get { return _description; }
		}
		public string PartialUrl
		{
			get { return _partialUrl; }
		}
		public bool IsAutoLogin
		{
			get { return _isAutoLogin; }
		}
		public M2CloudSpecifyUrlType UrlType
		{
			get { return _urlType; }
		}

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			this._label = XmlToolkit.GetAttribute(xmlEle, "label");
			this._partialUrl = XmlToolkit.GetAttribute(xmlEle, "url");
			this._description = XmlToolkit.GetAttribute(xmlEle, "desc");
			this._isAutoLogin = XmlToolkit.GetBoolAttribute(xmlEle, "auto", false);
			// The current type is passed as the fallback, so after the parameterless constructor
			// an element without a type attribute yields the enum's zero value.
			this._urlType = (M2CloudSpecifyUrlType)XmlToolkit.GetInt32Attribute(xmlEle, "type", (int)this._urlType);
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "label", this._label);
			XmlToolkit.SetAttribute(xmlEle, "url",this. _partialUrl);
			XmlToolkit.SetAttribute(xmlEle, "desc", this._description);
			XmlToolkit.SetAttribute(xmlEle, "auto", this._isAutoLogin, false);
			// The type is written as its integer value, which FromXml casts back to the enum.
			XmlToolkit.SetAttribute(xmlEle, "type", (int)this._urlType);
		}
	}
}
