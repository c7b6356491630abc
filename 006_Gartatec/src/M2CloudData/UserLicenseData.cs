/*
 * Holds one user license instance: its id, names, expiration, activation flag and the device it
 * was activated on. These values round-trip through attributes of an XML element registered as
 * unique under m2UserLicenseData. Every property is a plain field accessor with no validation or
 * change notification, so values set in code are persisted unchanged by ToXml.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudData
{
	[Xmlable("m2UserLicenseData", IsUnique = true)]
	class UserLicenseData : IUserLicenseData, IXmlable
	{
		private string _instanceId;
		private string _licenseName;
		private string _aliasName;
		private DateTime _expiration;
		private bool _isActived;
		private string _activedDeviceName;
		private string _activedDeviceId;

		public string InstanceId
		{
			get { return _instanceId; }
			set { _instanceId = value; }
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

		public DateTime Expiration
		{
			get { return _expiration; }
			set { _expiration = value; }
		}

		public bool IsActived
		{
			get { return _isActived; }
			set { _isActived = value; }
		}

		public string ActivedDeviceName
		{
			get { return _activedDeviceName; }
			set { _activedDeviceName = value; }
		}

		public string ActivedDeviceId
		{
			get { return _activedDeviceId; }
			set { _activedDeviceId = value; }
		}

		public virtual void FromXml(System.Xml.XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
		{
			_instanceId = XmlToolkit.GetAttribute(xmlEle, "instanceId");
			_licenseName = XmlToolkit.GetAttribute(xmlEle, "licenseName");
			_aliasName = XmlToolkit.GetAttribute(xmlEle, "aliasName");
			// default(DateTime), which is DateTime.MinValue, is passed as the fallback when
			// reading the expiration attribute.
			_expiration = XmlToolkit.GetDateTimeAttribute(xmlEle, "expiration", default(DateTime));
			_isActived = XmlToolkit.GetBoolAttribute(xmlEle, "isActived", false);
			_activedDeviceName = XmlToolkit.GetAttribute(xmlEle, "activedDeviceName");
			_activedDeviceId = XmlToolkit.GetAttribute(xmlEle, "activedDeviceId");
		}

		/// <summary>
		/// Uses the same attribute names as FromXml, so an element written here reloads into equal
		/// field values; the flag is written with false as its default, matching the read side.
		/// </summary>
		public virtual void ToXml(System.Xml.XmlElement xmlEle, Gartatec.Xmlable.IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "instanceId", _instanceId);
			XmlToolkit.SetAttribute(xmlEle, "licenseName", _licenseName);
			XmlToolkit.SetAttribute(xmlEle, "aliasName", _aliasName);
			XmlToolkit.SetAttribute(xmlEle, "expiration", _expiration);
			XmlToolkit.SetAttribute(xmlEle, "isActived", _isActived, false);
			XmlToolkit.SetAttribute(xmlEle, "activedDeviceName", _activedDeviceName);
			XmlToolkit.SetAttribute(xmlEle, "activedDeviceId", _activedDeviceId);
		}

	}
}
