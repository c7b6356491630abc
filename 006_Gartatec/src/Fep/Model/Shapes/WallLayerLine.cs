/*
 * Models a wall-layer line as a node in a binary tree. Each line has a position, an orientation, a
 * container rectangle, a parent line, left and right child nodes and an owned list of split lines.
 * Every stored value except the wall-base flag lives in a ShapeValueSt field and is written only
 * through the SetXxx families, which go to SetValue or SetLazyValue with a callback that calls
 * SetValueInner. The LeftChild and RightChild setters keep each child's ParentLine in step.
 * FromXml restores the same fields through the setters and then raises one PropertyChanged with a
 * null name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    // 沿墙面方向的线
    public abstract class WallLayerLine 
        : IWallLayerLine
    {
        /// <summary>
        /// Creates the owned split-line list with this line as its owner; the public constructor
        /// chains here, so the list exists in both construction paths.
        /// </summary>
        protected WallLayerLine()
        {
            _splitLines = new ShapeChildrenList<IWallLayerSplitLine>(this);
        }

        /// <summary>
        /// Rejects a wall-base line that is not horizontal with ArgumentException before any value
        /// is set; for example (5.0, false, true) throws, while (5.0, true, true) stores position
        /// 5.0 as a horizontal wall-base line.
        /// </summary>
        public WallLayerLine( double postion, bool isHorizontal, bool isWallbaseLine )
            : this()
        {
            if ( isWallbaseLine && !isHorizontal )
                throw new ArgumentException();
            SetPosition( postion );
            SetIsHorizontal( isHorizontal );
            // The wall-base flag is a plain field rather than a ShapeValueSt, so it has no setter
            // and is changed after construction only by FromXml.
            _isWallBaseLine = isWallbaseLine;
        }

        #region IWallLayerLine 成员

        /// <summary>
        /// 墙面线与原点的距离
        /// </summary>
        public double Position
        {
            get { return _position.Value; }
            set
            {
                SetPosition( value );
            }
        }

        public bool IsHorizontal
        {
            get { return _isHorizontal.Value; }
            set
            {
                SetIsHorizontal( value );
            }
        }

        public bool IsWallbaseLine
        {
            get { return _isWallBaseLine; }
        }

        public Rect2d ContainerRect
        {
            get { return _containerRect.Value; }
            set
            {
                SetContainerRect( value );
            }
        }

        public IList<IWallLayerSplitLine> SplitLines
        {
            get { return _splitLines; }
        }

        /// <summary>
        /// Makes the split lines match lines index by index: existing split-line objects are reused
        /// and their GeoLine endpoints overwritten, surplus ones are removed, and missing ones are
        /// created through Shape.Factory. With 3 split lines and 5 new lines, indexes 0–2 are
        /// updated, RemoveRange(3, 0) removes nothing and two lines are appended; with 4 and 2,
        /// indexes 0–1 are updated and the last two are removed. An empty list removes every split
        /// line.
        /// </summary>
        public virtual void UpdateSplitLines( IList<Line2dObj> lines )
        {
            var count = Math.Min( _splitLines.Count, lines.Count );
            for ( var i = 0; i < count; i++ )
            {
                var line = _splitLines[i];
                var newLine = lines[i];
                line.GeoLine.From = newLine.From;
                line.GeoLine.To = newLine.To;
            }
            // Runs after the update loop, so indexes 0 to count-1 have already been used; when
            // lines is at least as long as the list, the range length is zero.
            _splitLines.RemoveRange( count, _splitLines.Count - count );
            for ( var i = count; i < lines.Count; i++ )
            {
                var newLine = lines[i];
                // New objects are created only for indexes past the old count, so lines at the
                // lower indexes keep their identity.
                var line = Shape.Factory.CreateWallLayerSplitLine( newLine.From, newLine.To );
                _splitLines.Add( line );
            }
        }
        #endregion

        #region IWallLayerTreeNode 成员

        /// <summary>
        /// This setter only stores the reference and leaves the parent's LeftChild and RightChild
        /// untouched, so tree links are made from the parent side.
        /// </summary>
        public IWallLayerLine ParentLine
        {
            get { return _parentLine.Value; }
            set
            {
                SetParentLine( value );
            }
        }

        /// <summary>
        /// Assigning the reference already held does nothing. Otherwise the slot is stored first,
        /// then the new child gets this line as its ParentLine, and then the replaced child's
        /// ParentLine is cleared; assigning null only detaches the old child.
        /// </summary>
        public IWallLayerTreeNode LeftChild
        {
            get { return _leftChild.Value; }
            set
            {
                IWallLayerTreeNode v0 = _leftChild.Value;
                if ( v0 == value )
                    return;
                SetLeftChild( value );
                if ( value != null )
                    value.ParentLine = this;
                if ( v0 != null )
                    v0.ParentLine = null;
            }
        }

        /// <summary>
        /// Same rules as LeftChild, applied to the right slot: the same-reference check, then
        /// store, link the new child, and clear the old one.
        /// </summary>
        public IWallLayerTreeNode RightChild
        {
            get { return _rightChild.Value; }
            set
            {
                IWallLayerTreeNode v0 = _rightChild.Value;
                if ( v0 == value )
                    return;
                SetRightChild( value );
                if ( value != null )
                    value.ParentLine = this;
                if ( v0 != null )
                    v0.ParentLine = null;
            }
        }
        #endregion

        #region INotifyPropertyChanged 成员
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged( string name )
        {
            // The handler is copied to a local before the null check so that an unsubscribe
            // between the check and the call cannot leave a null delegate to invoke.
            var func = PropertyChanged;
            if ( func != null )
                func( this, new System.ComponentModel.PropertyChangedEventArgs( name ) );
        } 
        #endregion

        #region IShape 成员

        public ShapeType ShapeType
        {
            get { return ShapeType.WallLayerLine; }
        }

        public GeoType GeoType
        {
            // Reports no geometry type; the segments are held by the split lines.
            get { return GeoType.None; }
        }

        /// <summary>
        /// Returns false without entering when the enumerator skips this line. Otherwise OnEnter
        /// and OnLeave are paired through finally, even on an early true return or an exception. A
        /// true result from EnumrateShape or from Shape.TraverseShapes over the split lines ends
        /// the walk and is returned. Only split lines are visited as children, not LeftChild,
        /// RightChild or ParentLine.
        /// </summary>
        public virtual bool Traverse( IShapeEnumerator se )
        {
            if ( se.Skip( this ) )
                return false;

            se.OnEnter( this, typeof( IWallLayerLine ) );

            try
            {
                if ( se.EnumrateShape( this ) )
                    return true;

                if ( Shape.TraverseShapes( _splitLines, se ) )
                    return true;
            }
            finally
            {
                se.OnLeave( this, typeof( IWallLayerLine ) );
            }

            return false;
        }

        public IShape Parent
        {
            // The field is passed by reference so the Shape helpers can read and replace it
            // directly.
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
        /// <summary>
        /// Links are restored with SetParentLine, SetLeftChild and SetRightChild rather than the
        /// properties, so no ParentLine back-links are written on the children here. Position and
        /// ctnerRect fall back to their current values when the attribute is absent, while
        /// isWallBase falls back to false.
        /// </summary>
        public virtual void FromXml( XmlElement xmlEle, IXmlContext cnt )
        {
            SetParentLine( XmlToolkit.FromChildElement( xmlEle, cnt, "parentLayerLine" ) as IWallLayerLine );
            SetLeftChild( XmlToolkit.FromChildElement( xmlEle, cnt, "leftChild" ) as IWallLayerTreeNode );
            SetRightChild( XmlToolkit.FromChildElement( xmlEle, cnt, "rightChild" ) as IWallLayerTreeNode );
            SetPosition( XmlToolkit.GetDoubleAttribute( xmlEle, "position", _position.Value ) );
            // The attribute named by _horiTypo is tried first; only when it yields no value is
            // isHorizontal read, with false as its default.
            var isHorizontal = XmlToolkit.GetAttributeAsBool( xmlEle, _horiTypo );
            if ( isHorizontal.HasValue )
                SetIsHorizontal( isHorizontal.Value );
            else
                SetIsHorizontal( XmlToolkit.GetBoolAttribute( xmlEle, "isHorizontal", false ) );
            _isWallBaseLine = XmlToolkit.GetBoolAttribute( xmlEle, "isWallBase", false );
            SetContainerRect( XmlGeoToolkit.GetRect2dAttribute( xmlEle, "ctnerRect", _containerRect.Value ) );
            // The owned list is passed in, so the field keeps the same list instance.
            XmlToolkit.FromChildElement( xmlEle, cnt, "splitLines", _splitLines );

            // A null property name tells listeners that all properties may have changed.
            OnPropertyChanged( null );
        }

        static readonly string _horiTypo = "isHorizental";

        /// <summary>
        /// Orientation is written only under the isHorizontal name, never under the name held in
        /// _horiTypo. Parent and child references go through ToChildElementLazy, while split lines
        /// are written with ToChildElement.
        /// </summary>
        public virtual void ToXml( XmlElement xmlEle, IXmlContext cnt )
        {
            XmlToolkit.ToChildElementLazy( xmlEle, cnt, "parentLayerLine", _parentLine.Value );
            XmlToolkit.ToChildElementLazy( xmlEle, cnt, "leftChild", _leftChild.Value );
            XmlToolkit.ToChildElementLazy( xmlEle, cnt, "rightChild", _rightChild.Value );
            XmlToolkit.SetAttribute( xmlEle, "position", _position.Value );
            XmlToolkit.SetAttribute( xmlEle, "isHorizontal", _isHorizontal.Value, false );
            XmlToolkit.SetAttribute( xmlEle, "isWallBase", _isWallBaseLine, false );
            XmlGeoToolkit.SetAttribute( xmlEle, "ctnerRect", _containerRect.Value );

            XmlToolkit.ToChildElement( xmlEle, cnt, "splitLines", _splitLines );
        }

        #endregion

        #region 设置属性的通用函数
        /// <summary>
        /// Each property has the same set of members: a one-argument overload that passes
        /// logOwnerWarning as true, an overload calling ShapeValueSt.SetValue, a Lazy overload
        /// calling SetLazyValue, and a private callback that only calls SetValueInner on the same
        /// field.
        /// </summary>
        protected void SetParentLine( IWallLayerLine value )
        {
            SetParentLine( value, true );
        }
        protected void SetParentLine( IWallLayerLine value, bool logOwnerWarning )
        {
            _parentLine.SetValue( this, SetParentLine_ValueInner, value, logOwnerWarning );
        }
        protected void SetParentLineLazy( IWallLayerLine value, bool logOwnerWarning )
        {
            _parentLine.SetLazyValue( this, SetParentLine_ValueInner, value, logOwnerWarning );
        }
        void SetParentLine_ValueInner( IWallLayerLine value )
        {
            _parentLine.SetValueInner( value );
        }

        protected void SetLeftChild( IWallLayerTreeNode value )
        {
            SetLeftChild( value, true );
        }
        protected void SetLeftChild( IWallLayerTreeNode value, bool logOwnerWarning )
        {
            _leftChild.SetValue( this, SetLeftChild_ValueInner, value, logOwnerWarning );
        }
        protected void SetLeftChildLazy( IWallLayerTreeNode value, bool logOwnerWarning )
        {
            _leftChild.SetLazyValue( this, SetLeftChild_ValueInner, value, logOwnerWarning );
        }
        void SetLeftChild_ValueInner( IWallLayerTreeNode value )
        {
            _leftChild.SetValueInner( value );
        }

        protected void SetRightChild( IWallLayerTreeNode value )
        {
            SetRightChild( value, true );
        }
        protected void SetRightChild( IWallLayerTreeNode value, bool logOwnerWarning )
        {
            _rightChild.SetValue( this, SetRightChild_ValueInner, value, logOwnerWarning );
        }
        protected void SetRightChildLazy( IWallLayerTreeNode value, bool logOwnerWarning )
        {
            _rightChild.SetLazyValue( this, SetRightChild_ValueInner, value, logOwnerWarning );
        }
        void SetRightChild_ValueInner( IWallLayerTreeNode value )
        {
            _rightChild.SetValueInner( value );
        }

        protected void SetPosition( double value )
        {
            SetPosition( value, true );
        }
        protected void SetPosition( double value, bool logOwnerWarning )
        {
            _position.SetValue( this, SetPosition_ValueInner, value, logOwnerWarning );
        }
        protected void SetPositionLazy( double value, bool logOwnerWarning )
        {
            _position.SetLazyValue( this, SetPosition_ValueInner, value, logOwnerWarning );
        }
        void SetPosition_ValueInner( double value )
        {
            _position.SetValueInner( value );
        }

        protected void SetIsHorizontal( bool value )
        {
            SetIsHorizontal( value, true );
        }
        protected void SetIsHorizontal( bool value, bool logOwnerWarning )
        {
            _isHorizontal.SetValue( this, SetIsHorizontal_ValueInner, value, logOwnerWarning );
        }
        protected void SetIsHorizontalLazy( bool value, bool logOwnerWarning )
        {
            _isHorizontal.SetLazyValue( this, SetIsHorizontal_ValueInner, value, logOwnerWarning );
        }
        void SetIsHorizontal_ValueInner( bool value )
        {
            _isHorizontal.SetValueInner( value );
        }

        protected void SetContainerRect( Rect2d value )
        {
            SetContainerRect( value, true );
        }
        protected void SetContainerRect( Rect2d value, bool logOwnerWarning )
        {
            _containerRect.SetValue( this, SetContainerRect_ValueInner, value, logOwnerWarning );
        }
        protected void SetContainerRectLazy( Rect2d value, bool logOwnerWarning )
        {
            _containerRect.SetLazyValue( this, SetContainerRect_ValueInner, value, logOwnerWarning );
        }
        void SetContainerRect_ValueInner( Rect2d value )
        {
            _containerRect.SetValueInner( value );
        }
        #endregion

        /// <summary>
        /// Raw parent storage, read and written only through Shape.GetParent and Shape.SetParent.
        /// </summary>
        IShape _parent;
        /// <summary>
        /// The parent link is typed as a line, while the child slots accept any IWallLayerTreeNode.
        /// </summary>
        ShapeValueSt<IWallLayerLine> _parentLine = new ShapeValueSt<IWallLayerLine>();
        ShapeValueSt<IWallLayerTreeNode> _leftChild = new ShapeValueSt<IWallLayerTreeNode>();
        ShapeValueSt<IWallLayerTreeNode> _rightChild = new ShapeValueSt<IWallLayerTreeNode>();

        ShapeValueSt<double> _position = new ShapeValueSt<double>();
        ShapeValueSt<bool> _isHorizontal = new ShapeValueSt<bool>();
        ShapeValueSt<Rect2d> _containerRect = new ShapeValueSt<Rect2d>();
        bool _isWallBaseLine;
        /// <summary>
        /// Assigned only in the protected constructor and never replaced, so its owner stays this
        /// line.
        /// </summary>
        ShapeChildrenList<IWallLayerSplitLine> _splitLines;
    }
}
