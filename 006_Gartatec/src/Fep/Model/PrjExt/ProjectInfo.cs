/*
 * Groups a project's owner contact, its address contact, three optional dates with the names they
 * go with, and a note, and serializes them to one XML element. The two contact objects are created
 * in the constructor and, on load, are replaced by objects read from the "prjOwner" and
 * "prjAddress" child elements, falling back to fresh ones. The date and string properties are
 * plain fields whose setters raise no PropertyChanged; only FromXml notifies. Dates are written as
 * attributes only when they have a value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.PrjExt
{
    [Xmlable("PrjExtPrjInfo", IsUnique = false)]
    public class ProjectInfo : IProjectInfo
    {
        public ProjectInfo()
        {
            // Both contacts are exposed through getter-only properties. Creating them here, plus
            // the fallbacks in FromXml, keeps them non-null for callers.
            _prjOwner = Shape.Factory.CreateContactInfo();
            _prjAddress = Shape.Factory.CreateContactInfo();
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
        #region IProjectInfo 成员

        protected IContactInfo _prjOwner;
        public IContactInfo ProjectOwner
        {
            get
            {
                return _prjOwner;
            }
        }
        protected IContactInfo _prjAddress;
        public IContactInfo ProjectAddress
        {
            get
            {
                return _prjAddress;
            }
        }
        /// <summary>
        /// A null date means the date is not set. ToXml then omits its attribute entirely.
        /// </summary>
        protected DateTime? _installationDate;
        public DateTime? InstallationDate
        {
            get
            {
                return _installationDate;
            }
            set
            {
                // Direct assignment: changing this or any of the later properties sends no change
                // notification to listeners.
                _installationDate = value;
            }
        }

        protected string _installationBy;
        public string InstallationBy
        {
            get
            {
                return _installationBy;
            }
            set
            {
                _installationBy = value;
            }
        }
        protected DateTime? _measurementDate;
        public DateTime? MeasurementDate
        {
            get
            {
                return _measurementDate;
            }
            set
            {
                _measurementDate = value;
            }
        }

        protected string _measurementBy;
        public string MeasurementBy
        {
            get
            {
                return _measurementBy;
            }
            set
            {
                _measurementBy = value;
            }
        }
        protected DateTime? _cutDate;
        public DateTime? CutDate
        {
            get
            {
                return _cutDate;
            }
            set
            {
                _cutDate = value;
            }
        }

        protected string _cutBy;
        public string CutBy
        {
            get
            {
                return _cutBy;
            }
            set
            {
                _cutBy = value;
            }
        }
        protected string _prjNote;
        public string ProjectNote
        {
            get
            {
                return _prjNote;
            }
            set
            {
                _prjNote = value;
            }
        }
        #endregion
        #region IXmlable 成员

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Each contact object is replaced, not updated, so references taken from ProjectOwner
            // or ProjectAddress before the load keep pointing to the old instances. A missing
            // child yields a fresh contact.
            _prjOwner = xmlEle.FromChildElement(cnt, "prjOwner") as IContactInfo;
            if (_prjOwner == null)
                _prjOwner = Shape.Factory.CreateContactInfo();
            _prjAddress = xmlEle.FromChildElement(cnt, "prjAddress") as IContactInfo;
            if (_prjAddress == null)
                _prjAddress = Shape.Factory.CreateContactInfo();
            // The date values come back from GetAttributeAsDateTime. The string fields become
            // empty strings when their attributes are missing, because XmlElement.GetAttribute
            // returns an empty string in that case.
            _installationDate = xmlEle.GetAttributeAsDateTime("installationDate");
            _installationBy = xmlEle.GetAttribute("installationBy");
            _measurementDate = xmlEle.GetAttributeAsDateTime("measurementDate");
            _measurementBy = xmlEle.GetAttribute("measurementBy");
            _cutDate = xmlEle.GetAttributeAsDateTime("cutDate");
            _cutBy = xmlEle.GetAttribute("cutBy");
            _prjNote = xmlEle.GetAttribute("prjNote");

            // All fields, including the replaced contacts, are covered by this single notification
            // with a null name.
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.ToChildElement(cnt, "prjOwner", _prjOwner, null);
            xmlEle.ToChildElement(cnt, "prjAddress", _prjAddress, null);

            // An unset date writes no attribute at all, while the string fields are always passed
            // to SetAttribute.
            if (_installationDate != null)
                xmlEle.SetAttribute("installationDate", _installationDate.Value);
            xmlEle.SetAttribute("installationBy", _installationBy);
            if (_measurementDate != null)
                xmlEle.SetAttribute("measurementDate", _measurementDate.Value);
            xmlEle.SetAttribute("measurementBy", _measurementBy);
            if (_cutDate != null)
                xmlEle.SetAttribute("cutDate", _cutDate.Value);
            xmlEle.SetAttribute("cutBy", _cutBy);
            xmlEle.SetAttribute("prjNote", _prjNote);
        }
        #endregion
    }
}
