/*
 * Holds one trial license's id, names, description reference and in-use flag, and round-trips them
 * through attributes of an XML element registered as unique under m2TrialLicenseData. Only IsInUse
 * raises PropertyChanged; the other setters store their values silently.
 */
using System.ComponentModel;

using Gartatec.M2CloudData;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
	[Xmlable("m2TrialLicenseData", IsUnique = true)]
	class TrialLicenseData : ITrialLicenseData, IXmlable, INotifyPropertyChanged
	{
		private string _licenseId;
		private string _licenseName;
		private string _aliasName;
		private string _descUrl;
		private bool _isInUse;

		public string LicenseId
		{
			get { return _licenseId; }
			set { _licenseId = value; }
		}

		public string LicenseName
		{
			get { return _licenseName; }
			set { _licenseName = value; }
		}

		public string AliasName
		{
			get { return _aliasName; }
			set { _aliasName = value; }
		}

		/// <summary>
		/// DescHtml is backed by _descUrl and written under the descUrl attribute, so the property
		/// name and the XML name differ.
		/// </summary>
		public string DescHtml
		{
			get { return _descUrl; }
			set { _descUrl = value; }
		}

		public bool IsInUse
		{
			get { return _isInUse; }
			set 
			{
				// Returning on an unchanged value means listeners hear only real changes: setting
				// true twice in a row fires one event.
				if (_isInUse == value) return;
				_isInUse = value;
				if (null != PropertyChanged)
					PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsInUse"));
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		
		#region IXmlable Members

		public virtual void FromXml(System.Xml.XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
		{
			// FromXml writes the fields directly and bypasses the IsInUse setter, so loading never
			// raises PropertyChanged; false is passed as the default for isInUse.
			_licenseId = XmlToolkit.GetAttribute(xmlEle, "licenseId");
			_licenseName = XmlToolkit.GetAttribute(xmlEle, "licenseName");
			_aliasName = XmlToolkit.GetAttribute(xmlEle, "aliasName");
			_descUrl = XmlToolkit.GetAttribute(xmlEle, "descUrl");
			_isInUse = XmlToolkit.GetBoolAttribute(xmlEle, "isInUse", false);
		}

		public virtual void ToXml(System.Xml.XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "licenseId", _licenseId);
			XmlToolkit.SetAttribute(xmlEle, "licenseName", _licenseName);
			XmlToolkit.SetAttribute(xmlEle, "aliasName", _aliasName);
			XmlToolkit.SetAttribute(xmlEle, "descUrl", _descUrl);
			XmlToolkit.SetAttribute(xmlEle, "isInUse", _isInUse, false);
		}

		#endregion

	}
}
