/*
 * Represents a license as text. Scalar fields live in one sorted string dictionary, and grouped
 * entries such as the function list live in named sub-dictionaries. Each typed property parses on
 * read and formats on write with XmlConvert, and a missing or unparsable value yields a fixed
 * fallback instead of an exception. ToXml writes a License element holding properties and
 * keyValues, followed by a sibling signature element, and FromXml reads the same shape back.
 * LicenseContent serializes the whole object and returns only the License element, so its text
 * excludes the signature.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
    [Xmlable("M2LicenseData", IsUnique = true)]
    internal sealed class M2LicenseData : IM2License, IXmlable
    {
        /// <summary>
        /// Key names under which values sit in _properties and in the saved properties element.
        /// Changing one leaves data saved under the old name unreadable through its property.
        /// </summary>
        private readonly string k_instanceId = "instanceId";
        private readonly string k_userId = "userId";
        private readonly string k_deviceId = "deviceId";
        private readonly string k_applicationId = "applicationId";
        private readonly string k_licenseId = "licenseId";
        private readonly string k_licenseName = "licenseName";
        private readonly string k_aliasName = "aliasName";
        private readonly string k_isTrial = "isTrial";
        private readonly string k_maxConcurrentCount = "maxConcurrentCount";
        private readonly string k_isDisabled = "isDisabled";
        private readonly string k_disableDesc = "disableDesc";
        private readonly string k_isFloating = "isFloating";
        private readonly string k_isSubscribed = "isSubscribed";
        private readonly string k_activatedTime = "activatedTime";
        private readonly string k_expiredTime = "expiredTime";
        private readonly string k_lastServerTime = "lastServerTime";
        private readonly string k_functions = "functions";

        /// <summary>
        /// Every scalar field as text, keyed by the names above. It is sorted, so output order
        /// depends on key names, not on the order values were set.
        /// </summary>
        private SortedDictionary<string,string> _properties = new SortedDictionary<string, string>();
        /// <summary>
        /// Maps each category name to its own key/value map. This class's members use only the
        /// functions category, but FromXml keeps whatever categories the XML holds.
        /// </summary>
        private SortedDictionary<string, SortedDictionary<string, string>> _keyValues = new SortedDictionary<string, SortedDictionary<string, string>>();
        public M2LicenseData() { }
        /// <summary>
        /// Returns null for a null or absent key, which the typed getters treat as empty and turn
        /// into their fallback.
        /// </summary>
        private string GetValue(string key)
        {
            if (key == null)
                return null;
            string value;
            if (_properties.TryGetValue(key, out value))
                return value;
            return null;
        }
        private void SetValue(string key, string value)
        {
            if (key == null)
                return;
            _properties[key] = value;
        }

        public string InstanceId
        {
            get { return GetValue(k_instanceId); }
            set { SetValue(k_instanceId, value); }
        }
        public string UserId
        {
            get { return GetValue(k_userId); }
            set { SetValue(k_userId, value); }
        }
        public string DeviceId
        {
            get { return GetValue(k_deviceId); }
            set { SetValue(k_deviceId, value); }
        }
        public string ApplicationId
        {
            get { return GetValue(k_applicationId); }
            set { SetValue(k_applicationId, value); }
        }
        /// <summary>
        /// Empty or non-integer text reads as 0; for example, "42" gives 42, and "4x" gives 0
        /// through the catch. The setter writes culture-independent digits.
        /// </summary>
        public int LicenseId
        {
            get
            {
                try
                {
                    string value = GetValue(k_licenseId);
                    if (String.IsNullOrEmpty(value))
                        return 0;
                    return XmlConvert.ToInt32(value);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set { SetValue(k_licenseId, XmlConvert.ToString(value)); }
        }
        public string LicenseName
        {
            get { return GetValue(k_licenseName); }
            set { SetValue(k_licenseName, value); }
        }
        public string AliasName
        {
            get { return GetValue(k_aliasName); }
            set { SetValue(k_aliasName, value); }
        }
        /// <summary>
        /// XmlConvert.ToBoolean accepts true, false, 1 and 0; anything else, or no value, reads as
        /// false. The setter writes true or false.
        /// </summary>
        public bool IsTrial
        {
            get
            {
                try
                {
                    string value = GetValue(k_isTrial);
                    if (String.IsNullOrEmpty(value))
                        return false;
                    return XmlConvert.ToBoolean(value);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set { SetValue(k_isTrial, XmlConvert.ToString(value)); }
        }
        /// <summary>
        /// Unlike LicenseId, the fallback here is 1, so a missing or unparsable count reads as 1
        /// rather than 0.
        /// </summary>
        public int MaxConcurrentCount
        {
            get
            {
                try
                {
                    string value = GetValue(k_maxConcurrentCount);
                    if (String.IsNullOrEmpty(value))
                        return 1;
                    return XmlConvert.ToInt32(value);
                }
                catch (Exception)
                {
                    return 1;
                }
            }
            set { SetValue(k_maxConcurrentCount, XmlConvert.ToString(value)); }
        }
        public bool IsDisabled
        {
            get
            {
                try
                {
                    string value = GetValue(k_isDisabled);
                    if (String.IsNullOrEmpty(value))
                        return false;
                    return XmlConvert.ToBoolean(value);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set { SetValue(k_isDisabled, XmlConvert.ToString(value)); }
        }
        public string DisableDesc
        {
            get { return GetValue(k_disableDesc); }
            set { SetValue(k_disableDesc, value); }
        }
        public bool IsFloating
        {
            get
            {
                try
                {
                    string value = GetValue(k_isFloating);
                    if (String.IsNullOrEmpty(value))
                        return false;
                    return XmlConvert.ToBoolean(value);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set { SetValue(k_isFloating, XmlConvert.ToString(value)); }
        }
        public bool IsSubscribed
        {
            get
            {
                try
                {
                    string value = GetValue(k_isSubscribed);
                    if (String.IsNullOrEmpty(value))
                        return false;
                    return XmlConvert.ToBoolean(value);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set { SetValue(k_isSubscribed, XmlConvert.ToString(value)); }
        }
        /// <summary>
        /// Stored as UTC text. A missing or bad value reads as DateTime.MaxValue, later than any
        /// real time, whereas Expiration falls back to DateTime.MinValue, earlier than any real
        /// time.
        /// </summary>
        public DateTime ActivatedTime
        {
            get
            {
                try
                {
                    string value = GetValue(k_activatedTime);
                    if (String.IsNullOrEmpty(value))
                        return DateTime.MaxValue;
                    return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                }
                catch (Exception)
                {
                    return DateTime.MaxValue;
                }
            }
            set { SetValue(k_activatedTime, XmlConvert.ToString(value, XmlDateTimeSerializationMode.Utc)); }
        }
        public DateTime Expiration
        {
            get
            {
                try
                {
                    string value = GetValue(k_expiredTime);
                    if (String.IsNullOrEmpty(value))
                        return DateTime.MinValue;
                    return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
            }
            set { SetValue(k_expiredTime, XmlConvert.ToString(value, XmlDateTimeSerializationMode.Utc)); }
        }
        /// <summary>
        /// Uses the same UTC text format and DateTime.MaxValue fallback as ActivatedTime.
        /// </summary>
        public DateTime LastServerTime
        {
            get
            {
                try
                {
                    string value = GetValue(k_lastServerTime);
                    if (String.IsNullOrEmpty(value))
                        return DateTime.MaxValue;
                    return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
                }
                catch (Exception)
                {
                    return DateTime.MaxValue;
                }
            }
            set { SetValue(k_lastServerTime, XmlConvert.ToString(value, XmlDateTimeSerializationMode.Utc)); }
        }
        /// <summary>
        /// Creates and stores an empty functions category on first access. Merely reading this
        /// property, including through HasFunction or ClearFunctions, therefore adds a category
        /// that ToXml then writes as an item.
        /// </summary>
        public IDictionary<string, string> Functions
        {
            get
            {
                SortedDictionary<string, string> result;
                _keyValues.TryGetValue(k_functions, out result);
                if (result == null)
                {
                    result = new SortedDictionary<string, string>();
                    _keyValues[k_functions] = result;
                }
                return result;
            }
        }
        /// <summary>
        /// Null or empty names are never reported present; otherwise the test is only whether the
        /// key exists.
        /// </summary>
        public bool HasFunction(string key)
        {
            if (String.IsNullOrEmpty(key))
                return false;
            return Functions.ContainsKey(key);
        }
        public void ClearFunctions()
        {
            Functions.Clear();
        }
        /// <summary>
        /// Only the key matters, so the value is an empty string, and adding an existing name just
        /// overwrites it. Returns false only for a null or empty name.
        /// </summary>
        public bool AddFunction(string key)
        {
            if (String.IsNullOrEmpty(key))
                return false;
            Functions[key] = String.Empty;
            return true;
        }
        /// <summary>
        /// Returns true for any non-empty name, whether or not it was present.
        /// </summary>
        public bool RemoveFunction(string key)
        {
            if (String.IsNullOrEmpty(key))
                return false;
            Functions.Remove(key);
            return true;
        }

        /// <summary>
        /// Serializes this object through the Xmlable formatter into a fresh document on every
        /// call. It returns the outer XML of the License child of that document's root, so the text
        /// covers properties and keyValues but not the signature.
        /// </summary>
        public string LicenseContent
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                IXmlFormatter iFormatter = XmlableFactory.CreateXmlFormatter();
                iFormatter.Serialize(doc, this);
                return doc.DocumentElement["License"].OuterXml;
            }
        }

        /// <summary>
        /// Starts empty and is saved as the inner text of the signature element, kept outside
        /// License.
        /// </summary>
        private string _signature = String.Empty;
        public string Signature
        {
            get { return _signature; }
            set { _signature = value; }
        }

        /// <summary>
        /// Reads License first, then signature; a missing signature element gives an empty
        /// signature.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            LoadLicense(xmlEle["License"], cnt);
            LoadSignature(xmlEle["signature"]);
        }
        private void LoadSignature(XmlElement signEle)
        {
            _signature = ((signEle == null) ? String.Empty : signEle.InnerText);
        }

        /// <summary>
        /// Fills the properties map from the properties child. A missing License or keyValues
        /// element still clears the categories, because FromChildElementKeyValues receives null.
        /// </summary>
        private void LoadLicense(XmlElement licEle, IXmlContext cnt)
        {
            XmlToolkit.FromChildElementDictString(licEle, cnt, "properties", _properties, false);
            FromChildElementKeyValues(((licEle == null) ? null : licEle["keyValues"]), cnt);
        }
        /// <summary>
        /// Clears all categories before loading so none survive from earlier state. Items without a
        /// category attribute are skipped, and a repeated category replaces the earlier one.
        /// </summary>
        private void FromChildElementKeyValues(XmlElement xmlEle, IXmlContext cnt)
        {
            _keyValues.Clear();
            if (xmlEle == null)
                return;
            foreach (XmlElement item in xmlEle.SelectNodes("item"))
            {
                if (item == null)
                    continue;
                string category = XmlToolkit.GetAttribute(item, "category");
                if (category == null)
                    continue;
                SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
                // No child name is given, so the pairs are read from the item element itself,
                // matching how ToChildElementKeyValues writes them.
                XmlToolkit.FromChildElementDictString(item, cnt, null, dict, false);
                _keyValues[category] = dict;
            }
        }
        /// <summary>
        /// Appends License and then signature as children of the given element; FromXml finds each
        /// one by name.
        /// </summary>
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlElement licEle = cnt.CreateElement("License");
            xmlEle.AppendChild(licEle);
            SaveLicense(licEle, cnt);

            XmlElement signEle = cnt.CreateElement("signature");
            xmlEle.AppendChild(signEle);
            SaveSignature(signEle);
        }
        private void SaveSignature(XmlElement signEle)
        {
            signEle.InnerText = _signature;
        }

        private void SaveLicense(XmlElement licEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElementDictString(licEle, cnt, "properties", _properties);

            // The keyValues element is always created, so with no categories it is written empty
            // and FromXml loads no categories.
            XmlElement keyValuesEle = cnt.CreateElement("keyValues");
            licEle.AppendChild(keyValuesEle);
            ToChildElementKeyValues(keyValuesEle, cnt);
        }
        /// <summary>
        /// Writes one item element per category, in sorted category order, with a category
        /// attribute and its pairs directly inside.
        /// </summary>
        private void ToChildElementKeyValues(XmlElement xmlEle, IXmlContext cnt)
        {
            if (_keyValues.Count == 0)
                return;
            foreach (KeyValuePair<string, SortedDictionary<string, string>> item in _keyValues)
            {
                XmlElement itemEle = cnt.CreateElement("item");
                XmlToolkit.SetAttribute(itemEle, "category", item.Key);
                XmlToolkit.ToChildElementDictString(itemEle, cnt, null, item.Value);
                xmlEle.AppendChild(itemEle);
            }
        }
    }
}
