/*
 * Wraps another shape together with a Matrix2d placement so it can be hit-tested and bounded at
 * that placement without this class changing the wrapped shape. FloatingShapeExtender is
 * registered under this exact class. It maps query points through the inverse of Transform before
 * asking the wrapped shape, and it wraps any child hit in a new FloatingShape with the same
 * matrix.
 */
using System;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Modeling
{
    public class FloatingShape : IShape
    {
        public Matrix2d Transform { get; }
        public IShape Shape { get; }

        public FloatingShape(IShape shape)
        {
            Shape = shape;
            Transform = new Matrix2d();
        }

        public FloatingShape(IShape shape, Matrix2d matrix)
        {
            Shape = shape;
            Transform = matrix;
        }
        #region IShape
        /// <summary>
        /// Both type properties report None, so code that switches on ShapeType or GeoType treats
        /// the wrapper as no known shape kind.
        /// </summary>
        public ShapeType ShapeType => ShapeType.None;

        public GeoType GeoType => GeoType.None;

        public IShape Parent { get => null; set => throw new NotImplementedException(); }

        public IModel Model => throw new NotImplementedException();

        public bool EverInModel { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            throw new NotImplementedException();
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            throw new NotImplementedException();
        }

        public bool Traverse(IShapeEnumerator se)
        {
            throw new NotImplementedException();
        }
    }
}
