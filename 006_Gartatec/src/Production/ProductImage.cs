/*
 * Holds an image's file path, URI and description and stores them as attributes of an XML element.
 */
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Log;
using System;

namespace Gartatec.Production
{
	[Xmlable("ProductImage", IsUnique = false, OnlyRefByOwner = true)]
	class ProductImage : IProductImage
	{
		string _path;
		string _uri;
		string _description;

		protected ProductImage() {}

		public ProductImage(string path, string uri, string descriptoin)
		{
			_path			= path;
			_uri			= uri;
			_description	= descriptoin;
		}

		#region IProductImage Members

		public string FilePath
		{
			get { return _path; }
			set { _path = value; }
		}

		public string Uri
		{
			get { return _uri; }
			set { _uri = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		#endregion

		#region IXmlable Members

		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// The path is resolved through the product image unzip resolver, pairing with ToXml,
			// which registers it as a referenced image file under ProductImages with the
			// description.
			_path = XmlToolkit.GetUnzippedPathFromAttribute(
				xmlEle, cnt, "path", ProductBase.XmlUnzipImageResolver);

			_uri = XmlToolkit.GetAttribute(xmlEle, "uri");
			_description = XmlToolkit.GetAttribute(xmlEle, "desc");
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetReferencedFileAttribute(
				xmlEle, cnt, "path", _path, "ProductImages", _description, RefFileType.Image);

			// The names uri and desc must match the attributes FromXml reads.
			XmlToolkit.SetAttribute(xmlEle, "uri", _uri);
			XmlToolkit.SetAttribute(xmlEle, "desc", _description);
		}
		#endregion
	}

}
