/*
 * Abstract base that presents an existing IShape as itself: the constructor stores a non-null
 * shape, and the identity, model, parent, XML and traversal members all forward to it. Subclasses
 * add their update behaviour through the abstract Update(bool) and may record state in the Delayed
 * flag, while raising their own change notifications through OnPropertyChanged.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Log;

namespace Gartatec.Fep.Model
{
    public abstract class DelayUpdateWrapper : IShape, IDelayUpdate
    {		
		public abstract void Update(bool delay);

        /// <summary>
        /// Rejects null so every forwarding member below can dereference _shape without a check.
        /// </summary>
        public DelayUpdateWrapper(IShape shape)
        {
            if (shape == null)
                throw new ArgumentNullException("shape");
            _shape = shape;
        }
        public IShape Shape
        {
            get { return _shape; }
        }

        #region IShape Members
        public bool EverInModel
        {
            get { return _shape.EverInModel; }
            set { _shape.EverInModel = value; }
        }
        public GeoType GeoType
        {
            get { return _shape.GeoType; }
        }
        public IModel Model
        {
            get { return _shape.Model; }
        }
        public IShape Parent
        {
            get { return _shape.Parent; }
            set { _shape.Parent = value; }
        }
        public ShapeType ShapeType
        {
            get { return _shape.ShapeType; }
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised only by OnPropertyChanged, with the wrapper as sender; it is not connected to the
        /// wrapped shape's own notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region IXmlable Members
        /// <summary>
        /// Serialization reads and writes the element directly through the wrapped shape, so the
        /// wrapper adds nothing of its own to the XML.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _shape.FromXml(xmlEle, cnt);
        }
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _shape.ToXml(xmlEle, cnt);
        }
        #endregion

        #region IEnumerate
        public bool Traverse(IShapeEnumerator se)
        {
            return _shape.Traverse(se);
        }
        #endregion

		public bool Delayed { get; set; }

        private IShape _shape;
    }
}
