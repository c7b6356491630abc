/*
 * Photo attachment with a file path and a description, serialized as an XML element that
 * references the image file. The property setters raise PropertyChanged only on a real change.
 * ShapePath is write-only and feeds just the comment stored with the image reference in ToXml.
 */
using System;
using System.Xml;
using System.ComponentModel;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
    [Xmlable("PhotoData", IsUnique = false, OnlyRefByOwner = true)]
    internal class PhotoData : IPhotoData
    {
        protected PhotoData() { }
        public PhotoData(string path, string descriptoin)
        {
            _path = path;
            _description = descriptoin;
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region IPhotoData Members
        public string FilePath
        {
            get { return _path; }
            set
            {
                // Equal values return early so no change event fires.
                if (_path == value)
                    return;
                _path = value;
                OnPropertyChanged("FilePath");
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value)
                    return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }
        public string ShapePath
        {
            set { _shapePath = value; }
        }
        #endregion

        #region IXmlable
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // use relative path for image file
            this._path = xmlEle.GetUnzippedPathFromAttribute(cnt, "path", Shape.XmlUnzipImageResolver);
            this._description = xmlEle.GetAttribute("desc");
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Builds the comment as description, then '|', then shape path, with '|' removed from
            // both parts so the separator stays unique. Example: description "a|b" and shape path
            // "F1|R2" give "ab|F1R2"; an empty description with shape path "R2" gives "|R2".
            string comment = string.Empty;
            if (!string.IsNullOrEmpty(_description))
                comment += _description.Replace("|", "");
            if (!string.IsNullOrEmpty(_shapePath))
            {
                comment += "|";
                comment += _shapePath.Replace("|", "");
            }

            // explicit relative path for image file
            xmlEle.SetReferencedFileAttribute(cnt, "path", _path, 
                "Photos", comment, RefFileType.Image);
            // The desc attribute keeps the original description, pipes included.
            xmlEle.SetAttribute("desc", _description);
        }
        #endregion

        private string _path;
        private string _description;
        private string _shapePath;
    }
}
