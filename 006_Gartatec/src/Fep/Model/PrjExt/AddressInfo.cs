/*
 * Holds a postal address as five strings that raise change notifications, and can copy it from
 * another address, read and write it as attributes of one XML element, and render it as display
 * text. The setters and CopyFrom go through SetProperty, which notifies only on a real change.
 * FromXml writes the fields directly and then sends one notification covering all of them.
 * FormatedString and its two static helpers, which ContactInfo also calls, put the street on its
 * own line and join the other parts with single spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.PrjExt
{
    [Xmlable("PrjExtAddress", IsUnique = false)]
    public class AddressInfo : IAddressInfo
    {
        public AddressInfo()
        { 
        }

        #region INotifyPropertyChanged 成员

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. FromXml passes null, which by the
        /// INotifyPropertyChanged convention tells listeners that all properties may have changed.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs(propName));
        }

        protected void SetProperty<T>(ref T field, T value, string propName)
        {
            // The default comparer gives ordinal value equality for strings. Null and an empty
            // string count as different, and assigning the same text raises no event.
            EqualityComparer<T> ec = EqualityComparer<T>.Default;
            if (ec.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propName); ;
        }
        #endregion
        #region IAddressInfo 成员

        protected string _street;
        public string Street
        {
            get
            {
                return _street;
            }
            set
            {
                SetProperty(ref _street, value, "Street");
            }
        }
        protected string _city;
        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                SetProperty(ref _city, value, "City");
            }
        }
        protected string _state;
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                SetProperty(ref _state, value, "State");
            }
        }
        protected string _zipCode;
        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                SetProperty(ref _zipCode, value, "ZipCode");
            }
        }
        protected string _country;
        public string Country
        {
            get
            {
                return _country;
            }
            set
            {
                SetProperty(ref _country, value, "Country");
            }
        }
        /// <summary>
        /// A null source leaves this address unchanged. Each field goes through its setter, so only
        /// fields that actually differ raise PropertyChanged, one event per field.
        /// </summary>
        public void CopyFrom(IAddressInfo rhs)
        {
            if (rhs == null)
                return;

            Street = rhs.Street;
            City = rhs.City;
            State = rhs.State;
            ZipCode = rhs.ZipCode;
            Country = rhs.Country;
        }
        #endregion
        #region IXmlable 成员

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // XmlElement.GetAttribute returns an empty string for a missing attribute, so after a
            // load no field is null.
            _street = xmlEle.GetAttribute("street");
            _city = xmlEle.GetAttribute("city");
            _state = xmlEle.GetAttribute("state");
            _zipCode = xmlEle.GetAttribute("zipCode");
            _country = xmlEle.GetAttribute("country");

            // The fields above bypass SetProperty, so this single call with a null name is the
            // only notification a load produces.
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("street", _street);
            xmlEle.SetAttribute("city", _city);
            xmlEle.SetAttribute("state", _state);
            xmlEle.SetAttribute("zipCode", _zipCode);
            xmlEle.SetAttribute("country", _country);
        }
        #endregion
        #region IFormatedString Members
        public string FormatedString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Example: street "1 Main St", city "Springfield", state " IL ", empty zip and
                // country "USA" give "1 Main St" and a line break, then "Springfield IL USA". The
                // |= keeps space true once any part is written, so the empty zip neither adds a
                // space nor resets it. An empty city makes the state start without a leading
                // space.
                if (!string.IsNullOrEmpty(_street))
                    AppendLine(sb, _street);
                bool space = AppendString(sb, _city, false);
                space |= AppendString(sb, _state, space);
                space |= AppendString(sb, _zipCode, space);
                space |= AppendString(sb, _country, space);
                return sb.ToString();
            }
        }
        //return whether append something
        internal static bool AppendString(StringBuilder sb, string str, bool space)
        {
            // Null, empty and whitespace-only input all return false and append nothing. Otherwise
            // the trimmed text is appended, with one space before it when space is true.
            if (string.IsNullOrEmpty(str))
                return false;
            str = str.Trim();
            if (string.IsNullOrEmpty(str))
                return false;
            if (space)
                sb.Append(" ");
            sb.Append(str);
            return true;
        }
        internal static bool AppendLine(StringBuilder sb, string str)
        {
            // The line break is appended even when no text was written. The result reports only
            // whether text was written.
            bool f = AppendString(sb, str, false);
            sb.AppendLine();
            return f;
        }
        #endregion
    }
}
