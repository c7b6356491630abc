/*
 * Wraps a 2D polygon region as a wall-layer area shape. The region is held in a ShapeValueSt field
 * and exposed through WrappedRgn for the Region2dObjWrapper base, while GeoRegion returns the
 * wrapper itself. The Polygon2dObj constructor and UpdateRegion wrap incoming polygons with
 * ShapeRegion2d.FromRegion before storing them, and XML round-trips the region as a geoRegion
 * child element. Traverse visits only this shape, with no children.
 */
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    public abstract class WallLayerRegion 
        : Region2dObjWrapper, IWallLayerRegion
    {
        /// <summary>
        /// Leaves the region unset until it is filled later, for example by FromXml.
        /// </summary>
        protected WallLayerRegion()
        {}

        public WallLayerRegion( Polygon2dObj rgn )
        {
            SetRegion( ShapeRegion2d.FromRegion( this, rgn ) );
        }

        #region Region2dObjWrapper
        public override Region2dObj WrappedRgn
        {
            // The cast converts the ShapeValueSt field to the ShapeRegion2d it holds.
            get { return (ShapeRegion2d)_region; }
        }
        #endregion

        #region INotifyPropertyChanged 成员
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged( string name )
        {
            var func = PropertyChanged;
            if ( func != null )
                func( this, new System.ComponentModel.PropertyChangedEventArgs( name ) );
        }
        #endregion

        #region IShape 成员
        public ShapeType ShapeType
        {
            get { return ShapeType.WallLayerRegion; }
        }

        public GeoType GeoType
        {
            get { return GeoType.Area; }
        }

        /// <summary>
        /// Returns false without entering when skipped; OnLeave always follows OnEnter through
        /// finally, and there are no child shapes to visit.
        /// </summary>
        public virtual bool Traverse( IShapeEnumerator se )
        {
            if ( se.Skip( this ) )
                return false;

            se.OnEnter( this, typeof( IWallLayerRegion ) );

            try
            {
                if ( se.EnumrateShape( this ) )
                    return true;
            }
            finally
            {
                se.OnLeave( this, typeof( IWallLayerRegion ) );
            }

            return false;
        }

        public IShape Parent
        {
            get { return Shape.GetParent( ref _parent ); }
            set { Shape.SetParent( this, ref _parent, value ); }
        }

        public IModel Model
        {
            get { return Shape.GetModel( this ); }
        }

        bool _everInModel = false;
        public bool EverInModel
        {
            get { return _everInModel; }
            set { _everInModel = value; }
        }

        #endregion

        #region IXmlable 成员
        public virtual void FromXml( XmlElement xmlEle, IXmlContext cnt )
        {
            // If the child element does not produce a ShapeRegion2d, the as cast yields null and
            // null is stored.
            SetRegion( XmlToolkit.FromChildElement( xmlEle, cnt, "geoRegion" ) as ShapeRegion2d );
            
            OnPropertyChanged( null );
        }

        public virtual void ToXml( XmlElement xmlEle, IXmlContext cnt )
        {
            XmlToolkit.ToChildElement( xmlEle, cnt, "geoRegion", _region.Value );
        }

        #endregion

        #region IAreaShape 成员
        public Polygon2dObj GeoRegion
        {
            get { return this; }
        }
        
        /// <summary>
        /// Returns false and keeps the stored region when rgn is geometrically equal to it;
        /// otherwise wraps rgn with this shape as owner, stores it and returns true.
        /// </summary>
        public virtual bool UpdateRegion( Polygon2dObj rgn )
        {
            if ( Polygon2dObj.AreGeometoryEqual( rgn, _region.Value ) )
                return false;
            SetRegion( ShapeRegion2d.FromRegion( this, rgn ) );
            return true;
        }
        #endregion

        #region 设置属性的通用函数
        /// <summary>
        /// Same pattern as the other shapes: the one-argument overload passes logOwnerWarning as
        /// true, and the Lazy overload uses SetLazyValue.
        /// </summary>
        protected void SetRegion( ShapeRegion2d value )
        {
            SetRegion( value, true );
        }
        protected void SetRegion( ShapeRegion2d value, bool logOwnerWarning )
        {
            _region.SetValue( this, SetRegion_ValueInner, value, logOwnerWarning );
        }
        protected void SetRegionLazy( ShapeRegion2d value, bool logOwnerWarning )
        {
            _region.SetLazyValue( this, SetRegion_ValueInner, value, logOwnerWarning );
        }
        void SetRegion_ValueInner( ShapeRegion2d value )
        {
            _region.SetValueInner( value );
        }
        #endregion

        IShape _parent;
        /// <summary>
        /// Holds the wrapped region read by WrappedRgn, ToXml and UpdateRegion.
        /// </summary>
        ShapeValueSt<ShapeRegion2d> _region = new ShapeValueSt<ShapeRegion2d>();
    }
}
