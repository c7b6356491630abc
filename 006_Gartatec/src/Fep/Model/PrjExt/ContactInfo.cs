/*
 * Holds a contact as six notifying strings plus an owned address object, and can copy, serialize
 * and format it. Scalar fields work like AddressInfo's: setters notify on change, and FromXml
 * assigns directly and then notifies once. The address is kept in _address. CopyFrom updates that
 * object in place, while FromXml replaces it with the object read from the "address" child
 * element. FormatedString reuses AddressInfo's static helpers to lay out the name, the address, a
 * phone/mobile/fax line and the email.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.PrjExt
{
    [Xmlable("PrjExtContact", IsUnique = false)]
    public class ContactInfo : IContactInfo
    {
        public ContactInfo()
        {
            // Together with the fallback in FromXml, this means _address is never left null by
            // this class, and FormatedString relies on that.
            _address = Shape.Factory.CreateAddressInfo();
        }

        #region INotifyPropertyChanged 成员

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs(propName));
        }

        protected void SetProperty<T>(ref T field, T value, string propName)
        {
            EqualityComparer<T> ec = EqualityComparer<T>.Default;
            if (ec.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propName); ;
        }
        #endregion
        #region IContactInfo 成员

        protected string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, "Name");
            }
        }
        protected string _email;
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                SetProperty(ref _email, value, "Email");
            }
        }
        protected string _phone;
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                SetProperty(ref _phone, value, "Phone");
            }
        }
        protected string _mobile;
        public string Mobile
        {
            get
            {
                return _mobile;
            }
            set
            {
                SetProperty(ref _mobile, value, "Mobile");
            }
        }
        protected string _fax;
        public string Fax
        {
            get
            {
                return _fax;
            }
            set
            {
                SetProperty(ref _fax, value, "Fax");
            }
        }
        protected string _memo;
        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                SetProperty(ref _memo, value, "Memo");
            }
        }
        protected IAddressInfo _address;
        /// <summary>
        /// There is no setter, so callers change the address through its own members or through
        /// CopyFrom.
        /// </summary>
        public IAddressInfo Address
        {
            get
            {
                return _address;
            }
        }

        public void CopyFrom(IContactInfo rhs)
        {
            if (rhs == null)
                return;

            Name = rhs.Name;
            Email = rhs.Email;
            Phone = rhs.Phone;
            Mobile = rhs.Mobile;
            Fax = rhs.Fax;
            Memo = rhs.Memo;
            // The address is copied into the existing object rather than replaced, so anyone
            // holding or listening to Address keeps a live reference.
            Address.CopyFrom(rhs.Address);
        }
        #endregion
        #region IXmlable 成员

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _name = xmlEle.GetAttribute("name");
            _email = xmlEle.GetAttribute("email");
            _phone = xmlEle.GetAttribute("phone");
            _mobile = xmlEle.GetAttribute("mobile");
            _fax = xmlEle.GetAttribute("fax");
            _memo = xmlEle.GetAttribute("memo");
            // Unlike CopyFrom, this replaces the address object. References taken from Address
            // before the load still point to the old instance. A missing or non-address child is
            // replaced by a fresh empty address.
            _address = xmlEle.FromChildElement(cnt, "address") as IAddressInfo;
            if (_address == null)
                _address = Shape.Factory.CreateAddressInfo();

            // This notification covers the contact's own properties. The new address object is
            // assigned and does not itself raise an event here.
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("name", _name);
            xmlEle.SetAttribute("email", _email);
            xmlEle.SetAttribute("phone", _phone);
            xmlEle.SetAttribute("mobile", _mobile);
            xmlEle.SetAttribute("fax", _fax);
            xmlEle.SetAttribute("memo", _memo);

            // The address is nested as a child element named "address". FromXml reads that same
            // name back.
            xmlEle.ToChildElement(cnt, "address", _address, null);
        }
        #endregion
        #region IFormatedString Members
        public string FormatedString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(_name))
                    AddressInfo.AppendLine(sb, _name);
                // AppendString trims the address text, which removes the trailing line break that
                // a street-only address ends with, so no blank line appears. Example: name "Ann
                // Lee", street "1 Main St", phone "555" and fax "777" give "Ann Lee", "1 Main St"
                // and "555 777" on separate lines.
                if (!string.IsNullOrEmpty(_address.FormatedString))
                {
                    AddressInfo.AppendString(sb, _address.FormatedString, false);
                    sb.AppendLine();
                }
                // As in AddressInfo, the |= chain puts single spaces between whichever of phone,
                // mobile and fax are non-blank.
                bool append = AddressInfo.AppendString(sb, _phone, false);
                append |= AddressInfo.AppendString(sb, _mobile, append);
                append |= AddressInfo.AppendString(sb, _fax, append);
                if (!string.IsNullOrEmpty(_email))
                {
                    // The email goes on a new line only if something was written on the phone
                    // line. It is appended untrimmed.
                    if (append)
                        sb.AppendLine();
                    sb.Append(_email);
                }
                return sb.ToString();
            }
        }
        #endregion
    }
}
