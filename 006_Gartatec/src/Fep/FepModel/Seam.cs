/*
 * Models a seam as a shape that holds a type, a list of seam lines and links into a seam tree (a
 * parent seam plus left and right children). Each mutable field sits in a ShapeValueSt wrapper and
 * is written only through a SetX or SetXLazy method, which pass the wrapper this seam, a callback
 * that stores the raw value, and a warning flag. The child setters keep the tree linked both ways
 * by pointing the new child's ParentSeam at this seam and clearing the old child's. FromXml and
 * ToXml round-trip every field, and Traverse visits the seam and then its lines.
 */
using System.Collections.Generic;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using System.Xml;
using System.ComponentModel;

using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("Seam", IsUnique = true)]
    class Seam : ISeam
    {
		private SeamType _seamType;
        
		/// <summary>
		/// The one-argument overload always passes true for logOwnerWarning. The Lazy variant goes
		/// through SetLazyValue instead of SetValue.
		/// </summary>
		protected void SetIsAutoSeam(bool value) { SetIsAutoSeam(value, true); }
		protected void SetIsAutoSeam(bool value, bool logOwnerWarning)
		{
			_isAutoSeam.SetValue(this, SetIsAutoSeam_ValueInner, value, logOwnerWarning);
		}
		
		protected void SetIsAutoSeamLazy(bool value, bool logOwnerWarning)
		{
			_isAutoSeam.SetLazyValue(this, SetIsAutoSeam_ValueInner, value, logOwnerWarning);
		}
		
		private ShapeValueSt<bool> _isAutoSeam = new ShapeValueSt<bool>();
		/// <summary>
		/// Handed to the wrapper as a callback, so the wrapper decides when the raw value is
		/// actually stored.
		/// </summary>
		private void SetIsAutoSeam_ValueInner(bool value) { _isAutoSeam.SetValueInner(value); }
		
		protected void SetIsLengthRuleSeam(bool value) { SetIsLengthRuleSeam(value, true); }
		protected void SetIsLengthRuleSeam(bool value, bool logOwnerWarning)
		{
			_isLengthRuleSeam.SetValue(this, SetIsLengthRuleSeam_ValueInner, value, logOwnerWarning);
		}
		
		protected void SetIsLengthRuleSeamLazy(bool value, bool logOwnerWarning)
		{
			_isLengthRuleSeam.SetLazyValue(this, SetIsLengthRuleSeam_ValueInner, value, logOwnerWarning);
		}
		
		private ShapeValueSt<bool> _isLengthRuleSeam = new ShapeValueSt<bool>();
		private void SetIsLengthRuleSeam_ValueInner(bool value) { _isLengthRuleSeam.SetValueInner(value); }
		
		protected void SetLengthRuleDyeLot(string value) { SetLengthRuleDyeLot(value, true); }
		protected void SetLengthRuleDyeLot(string value, bool logOwnerWarning)
		{
			_lengthRuleDyeLot.SetValue(this, SetLengthRuleDyeLot_ValueInner, value, logOwnerWarning);
		}
		
		protected void SetLengthRuleDyeLotLazy(string value, bool logOwnerWarning)
		{
			_lengthRuleDyeLot.SetLazyValue(this, SetLengthRuleDyeLot_ValueInner, value, logOwnerWarning);
		}
		
		/// <summary>
		/// Starts as null. ToXml omits the attribute while it is null, and FromXml restores null
		/// when the attribute is absent.
		/// </summary>
		private ShapeValueSt<string> _lengthRuleDyeLot = new ShapeValueSt<string>(null);
		private void SetLengthRuleDyeLot_ValueInner(string value) { _lengthRuleDyeLot.SetValueInner(value); }
		
		protected void SetParentSeam(ISeam value) { SetParentSeam(value, true); }
		protected void SetParentSeam(ISeam value, bool logOwnerWarning)
		{
			_parentSeam.SetValue(this, SetParentSeam_ValueInner, value, logOwnerWarning);
		}
		
		protected void SetParentSeamLazy(ISeam value, bool logOwnerWarning)
		{
			_parentSeam.SetLazyValue(this, SetParentSeam_ValueInner, value, logOwnerWarning);
		}
		
		private ShapeValueSt<ISeam> _parentSeam = new ShapeValueSt<ISeam>();
		private void SetParentSeam_ValueInner(ISeam value) { _parentSeam.SetValueInner(value); }
		
		protected void SetLeftChild(ISeamTreeNode value) { SetLeftChild(value, true); }
		protected void SetLeftChild(ISeamTreeNode value, bool logOwnerWarning)
		{
			_leftChild.SetValue(this, SetLeftChild_ValueInner, value, logOwnerWarning);
		}
		
		protected void SetLeftChildLazy(ISeamTreeNode value, bool logOwnerWarning)
		{
			_leftChild.SetLazyValue(this, SetLeftChild_ValueInner, value, logOwnerWarning);
		}
		
		private ShapeValueSt<ISeamTreeNode> _leftChild = new ShapeValueSt<ISeamTreeNode>();
		private void SetLeftChild_ValueInner(ISeamTreeNode value) { _leftChild.SetValueInner(value); }
		
		protected void SetRightChild(ISeamTreeNode value) { SetRightChild(value, true); }
		protected void SetRightChild(ISeamTreeNode value, bool logOwnerWarning)
		{
			_rightChild.SetValue(this, SetRightChild_ValueInner, value, logOwnerWarning);
		}
		
		protected void SetRightChildLazy(ISeamTreeNode value, bool logOwnerWarning)
		{
			_rightChild.SetLazyValue(this, SetRightChild_ValueInner, value, logOwnerWarning);
		}
		
		private ShapeValueSt<ISeamTreeNode> _rightChild = new ShapeValueSt<ISeamTreeNode>();
		private void SetRightChild_ValueInner(ISeamTreeNode value) { _rightChild.SetValueInner(value); }
		
        #region Xmlable Implementation
		
		/// <summary>
		/// Used for loading: the line list starts empty and the seam type keeps its default until
		/// FromXml fills them.
		/// </summary>
		protected Seam() 
		{
			_lines = new ShapeChildrenList<ISeamLine>(this);
		}
		
		/// <summary>
		/// Each Line2dAbs is wrapped into a seam line by the factory and added to a child list that
		/// is owned by this seam.
		/// </summary>
		public Seam(SeamType type, IEnumerable<Line2dAbs> lines)
		{
			_seamType = type;
			_lines = new ShapeChildrenList<ISeamLine>(this);
			foreach (var it in lines)
				_lines.Add(FepShapeFactory.Instance.CreateSeamLine(it));
		}
		
		//========================================================================
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// FromXml passes null here, which under the PropertyChanged convention signals that every
		/// property may have changed.
		/// </summary>
		protected void OnPropertyChanged(string name)
		{
			if (null != PropertyChanged)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		
		#endregion
		
        #region IShape Implementation

        public virtual ShapeType ShapeType { get { return ShapeType.Extended; } }

        public GeoType GeoType { get { return GeoType.Line; } }

        /// <summary>
        /// A skipped seam returns false without entering or leaving. Otherwise the finally block
        /// guarantees OnLeave even on an early return, and the method returns true only when the
        /// enumerator stopped on the seam or on one of its lines.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se)
        {
			if (se.Skip(this)) return false;
			se.OnEnter(this, typeof(ISeam));
			try
			{
				if (se.EnumrateShape(this)) return true;
				if (Shape.TraverseShapes(_lines, se)) return true;
			}
			finally { se.OnLeave(this, typeof(ISeam)); }

            return false;
        }

		private IShape _parent;
		public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
		public IModel Model { get { return Shape.GetModel(this); } }

		private bool _everInModel = false;
		public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }
		#endregion

		#region Xmlable implementation
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// An absent seamType keeps the current type, and absent bool attributes read as false.
			_seamType = (SeamType)XmlToolkit.GetInt32Attribute(xmlEle, "seamType", (int)_seamType);
			SetIsAutoSeam(XmlToolkit.GetBoolAttribute(xmlEle, "autoSeam", false));
			SetIsLengthRuleSeam(XmlToolkit.GetBoolAttribute(xmlEle, "lengthRuleSeam", false));
			SetLengthRuleDyeLot(xmlEle.HasAttribute("lengthRuleDyeLot") ? XmlToolkit.GetAttribute(xmlEle, "lengthRuleDyeLot") : null);
			XmlToolkit.FromChildElement<ISeamLine>(xmlEle, cnt, "lines", Lines);
			// Tree links are loaded through the Set methods rather than the properties, so loading
			// does no back-link updates and no cut comparison.
			SetParentSeam(XmlToolkit.FromChildElement(xmlEle, cnt, "parentSeam") as ISeam);
			SetLeftChild(XmlToolkit.FromChildElement(xmlEle, cnt, "leftChild") as ISeamTreeNode);
			SetRightChild(XmlToolkit.FromChildElement(xmlEle, cnt, "rightChild") as ISeamTreeNode);

			// A single change notification is raised after all fields have been read.
			this.OnPropertyChanged(null);
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "seamType", (int)this._seamType);
			XmlToolkit.SetAttribute(xmlEle, "autoSeam", this._isAutoSeam.Value, false);
			XmlToolkit.SetAttribute(xmlEle, "lengthRuleSeam", this._isLengthRuleSeam.Value, false);
			if (null != this._lengthRuleDyeLot.Value)
				XmlToolkit.SetAttribute(xmlEle, "lengthRuleDyeLot", this._lengthRuleDyeLot.Value);
			XmlToolkit.ToChildElement<ISeamLine>(xmlEle, cnt, "lines", Lines);

			// The three tree links are written last, mirroring the three FromChildElement reads
			// made at load.
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "parentSeam", _parentSeam.Value);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "leftChild", _leftChild.Value);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "rightChild", _rightChild.Value);
		}
		#endregion

		public ISeam ParentSeam
		{
			get { return this._parentSeam.Value; }
			set
			{
				// Only a seam naming itself as parent is rejected here.
				if (value == this) throw new FepModelException("Invalid seam parent");
				this.SetParentSeam(value);
			}
		}

		public ISeamTreeNode LeftChild
		{
			get { return this._leftChild.Value; }
			set
			{
				// not doing unexact check for left/right curt
				if (this._leftChild.Value is ICut && value is ICut)
				{
					var islet = this._leftChild.Value as ICut;
					var vacant = value as ICut;
					if (islet != vacant && Polygon2dObj.AreGeometoryEqual(islet.GeoRegion, vacant.GeoRegion))
						return;
				}

				var old = this._leftChild.Value;
				// Assigning the same child again does nothing, which avoids clearing the parent
				// link of the child just kept.
				if (old == value) return;
				this.SetLeftChild(value);
				// Order matters: the child is stored first, then the new child points back here,
				// and only then is the replaced child detached. Replacing A with B leaves
				// B.ParentSeam as this seam and A.ParentSeam as null.
				if (null != value) value.ParentSeam = this;
				if (null != old) old.ParentSeam = null;
			}
		}

		public ISeamTreeNode RightChild
		{
			get { return this._rightChild.Value; }
			set
			{
				// not doing unexact check for left/right curt
				if (this._rightChild.Value is ICut && value is ICut)
				{
					var islet = this._rightChild.Value as ICut;
					var vacant = value as ICut;
					if (islet != vacant && Polygon2dObj.AreGeometoryEqual(islet.GeoRegion, vacant.GeoRegion))
						return;
				}

				var old = this._rightChild.Value;
				if (old == value) return;
				this.SetRightChild(value);
				if (null != value) value.ParentSeam = this;
				if (null != old) old.ParentSeam = null;
			}
		}

		public SeamType SeamType { get { return _seamType; } }
        public bool IsAutoSeam { get { return _isAutoSeam.Value; } set { SetIsAutoSeam(value); } }
		/// <summary>
		/// Only a TSeam can be a length-rule seam: for any other type the getter reports false
		/// whatever is stored, and the setter does nothing.
		/// </summary>
		public bool IsLengthRuleSeam { get { return SeamType == SeamType.TSeam && _isLengthRuleSeam.Value; } set { if (SeamType != SeamType.TSeam) return; SetIsLengthRuleSeam(value); } }
        public string LengthRuleDyeLot { get { return _lengthRuleDyeLot.Value; } set { SetLengthRuleDyeLot(value); } }
        public IList<ISeamLine> Lines { get { return _lines; } }
		/// <summary>
		/// Found by walking up the parent chain rather than stored on the seam.
		/// </summary>
		public IPlanRegion PlanRegion { get { return Shape.GetParentShape<IPlanRegion>(this); } }

		private ShapeChildrenList<ISeamLine> _lines;
    }
}
