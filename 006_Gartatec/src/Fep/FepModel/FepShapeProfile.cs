/*
 * Base for saved shape profiles: holds a name and a formatter clone of a shape, and raises
 * PropertyChanged when either changes through its setters. Both are read and written as a "name"
 * attribute and a "shape" child element. Subclasses choose which shape is passed in and add their
 * own fields to the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel {
    /// <summary>
    /// Profile for a shape that can be configured and packed as xml.
    /// </summary>
    public abstract class FepShapeProfile : IXmlable, System.ComponentModel.INotifyPropertyChanged {
        protected FepShapeProfile() { }
        /// <summary>
        /// The name is the label of the ILabelShape that Shape.GetParentShape finds for the shape,
        /// or empty when it finds none.
        /// </summary>
        public FepShapeProfile( IShape shape ) {
            ILabelShape parent = Shape.GetParentShape<ILabelShape>( shape );
            this._name = (null == parent)
                ? string.Empty
                : parent.Label;
            this._shape = XmlableFactory.CreateXmlFormatter().Clone( shape ) as IShape;
        }
        #region NOTIFY
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged( string name ) {
            if (null != PropertyChanged)
                PropertyChanged( this, new System.ComponentModel.PropertyChangedEventArgs( name ) );
        }
        #endregion // NOTIFY
        #region PROPERTIES
        public string Name {
            get { return this._name; }
            set {
                if (this._name == value )
                    return;
                this._name = value;
                this.OnPropertyChanged( "Name" );
            }
        }
        public IShape ProfileShape {
            get { return this._shape; }
            protected set {
                // Compared by reference, so assigning a different but equal shape still raises the
                // event.
                if (System.Object.ReferenceEquals( this._shape, value ) )
                    return;
                this._shape = value;
                this.OnPropertyChanged( "ProfileShape" );
            }
        }
        #endregion // PROPERTIES
        #region IXmlable
        /// <summary>
        /// Fields are set directly, so loading raises no PropertyChanged.
        /// </summary>
        public virtual void FromXml( XmlElement xmlEle, IXmlContext cnt ) {
            this._name = XmlToolkit.GetAttribute( xmlEle, "name" );
            this._shape = XmlToolkit.FromChildElement( xmlEle, cnt, "shape" ) as IShape;
        }

        public virtual void ToXml( XmlElement xmlEle, IXmlContext cnt ) {
            XmlToolkit.SetAttribute( xmlEle, "name", this._name );
            XmlToolkit.ToChildElement( xmlEle, cnt, "shape", this._shape );
        }
        #endregion IXmlable
        #region DATA

        private string _name;
        private IShape _shape;

        /// <summary>
        /// Orders profiles by Name with string.Compare, which is culture-sensitive and places a
        /// null name before any string.
        /// </summary>
        public static readonly System.Collections.Generic.IComparer<FepShapeProfile> NameComparer = new ShapeProfileNameCmper();
        private class ShapeProfileNameCmper : System.Collections.Generic.IComparer<FepShapeProfile> {
            public int Compare( FepShapeProfile lhs, FepShapeProfile rhs ) {
                return string.Compare( lhs.Name, rhs.Name );
            }
        }
        #endregion // DATA
    }
}
