/*
 * Represents a cut as an area shape: a polygon region in a shape tree that can be read from and
 * written to XML. In the seam tree a cut is always a leaf. Flags, label position and parent seam
 * are held in ShapeValueSt wrappers, and each one goes through a plain, a logging and a lazy
 * setter that all end in one inner callback. Failed is computed lazily from the nearest
 * IPlanRegion ancestor's roll product and cached in _failed until Parent is reassigned.
 */
using System.ComponentModel;

using Gartatec.Xmlable;
using System.Xml;
using Gartatec.Production;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("Cut", IsUnique=true)]
	class Cut : ICut
	{
		/// <summary>
		/// Leaves _cutRegion null and the label position at its default; FromXml assigns both.
		/// </summary>
		protected Cut()
		{
		}

		/// <summary>
		/// The region must be wrapped and stored before InitLabelPos, because that method reads
		/// _cutRegion.
		/// </summary>
		public Cut(Polygon2dObj rgn)
		{
			_cutRegion = ShapeRegion2d.FromRegion(this, rgn);
			InitLabelPos();
		}

		private void InitLabelPos()
		{
			// Puts the label at a point GeoApiPoly finds inside the cut region.
			SetLabelPos(GeoApiPoly.GetPointInPoly(_cutRegion, 3));
		}

		#region INotifyPropertyChanged implement

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			// Raises the event only when at least one handler is attached.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion

		#region IShape implement

		public virtual ShapeType ShapeType{get{return ShapeType.Extended;}} 
		public GeoType GeoType{get{return GeoType.Area;}}
		/// <summary>
		/// When the enumerator skips this cut it is neither entered nor enumerated and false is
		/// returned; otherwise the finally block makes sure OnLeave pairs with OnEnter even if
		/// EnumrateShape throws.
		/// </summary>
		public virtual bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this))
				return false;
			se.OnEnter(this, typeof(ICut));
			try
			{
				return se.EnumrateShape(this);
			}
			finally
			{
				se.OnLeave(this, typeof(ICut));
			}
		}
		private IShape _parent = null;
		public IShape Parent
		{
			get
			{
				return Shape.GetParent(ref _parent);
			}
			// Clears the cached Failed result, since it depends on which plan region is an
			// ancestor.
			set
			{
				Shape.SetParent(this, ref _parent, value);
				_failed = null;
			}
		}

		public IModel Model{get{return Shape.GetModel(this);}}

		private bool _everInModel = false;
		public bool EverInModel
		{
			get { return _everInModel; }
			set { _everInModel = value; }
		}

		/// <summary>
		/// Missing attributes fall back to the same defaults as the field initializers: rotation
		/// Angle.Right, staggerable true, other flags false, indexes -1. The label position falls
		/// back to its current value, and dyeLot stays null when absent, so absent and empty stay
		/// distinct.
		/// </summary>
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_cutRegion = XmlToolkit.FromChildElement(xmlEle, cnt, "cutRgn") as ShapeRegion2d;
			SetParentSeam(XmlToolkit.FromChildElement(xmlEle, cnt, "parentSeam") as ISeam);
			_rotation = XmlGeoToolkit.GetAngleAttribute(xmlEle, "rotation", Angle.Right);
			SetIsFirstCut(XmlToolkit.GetBoolAttribute(xmlEle, "isFirstCut", false));
			SetIsStaggerable(XmlToolkit.GetBoolAttribute(xmlEle, "isStaggerable", true));
			SetIsStaggerHead(XmlToolkit.GetBoolAttribute(xmlEle, "isStaggerHead", false));
			SetLabelPos(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "labelPos", _labelPos.Value));
			_pieceCutIndexInRollCut = XmlToolkit.GetInt32Attribute(xmlEle, "pieceCutIndexInRollCut", -1);
			_rollCutIndexInAllRolls = XmlToolkit.GetInt32Attribute(xmlEle, "rollCutIndexInAllRolls", -1);
			_dyelot = xmlEle.HasAttribute("dyeLot") ? XmlToolkit.GetAttribute(xmlEle, "dyeLot") : null;
			_group = XmlToolkit.GetAttribute(xmlEle, "group");
			_groupIndex = XmlToolkit.GetInt32Attribute(xmlEle, "groupIndex", -1);
		}

		/// <summary>
		/// Rotation and dyeLot are written only when they differ from what FromXml would assume if
		/// the attribute were missing.
		/// </summary>
		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.ToChildElement(xmlEle, cnt, "cutRgn", _cutRegion);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "parentSeam", _parentSeam.Value);
			if (_rotation != Angle.Right)
				XmlGeoToolkit.SetAttribute(xmlEle, "rotation", _rotation);
			XmlToolkit.SetAttribute(xmlEle, "isFirstCut", _isFirstCut, false);
			XmlToolkit.SetAttribute(xmlEle, "isStaggerable", _isStaggerable, true);
			XmlToolkit.SetAttribute(xmlEle, "isStaggerHead", _isStaggerHead, false);
			XmlGeoToolkit.SetAttribute(xmlEle, "labelPos", _labelPos);
			XmlToolkit.SetAttribute(xmlEle, "pieceCutIndexInRollCut", _pieceCutIndexInRollCut);
			XmlToolkit.SetAttribute(xmlEle, "rollCutIndexInAllRolls", _rollCutIndexInAllRolls);
			if (_dyelot != null)
				XmlToolkit.SetAttribute(xmlEle, "dyeLot", _dyelot);
			XmlToolkit.SetAttribute(xmlEle, "group", _group);
			XmlToolkit.SetAttribute(xmlEle, "groupIndex", _groupIndex, -1);
		}

		#endregion

		#region ISeamTreeNode implement

		/// <summary>
		/// Parent seam as seen by the seam tree, separate from the shape-tree Parent.
		/// </summary>
		ShapeValueSt<ISeam> _parentSeam = new ShapeValueSt<ISeam>();
		protected void SetParentSeam(ISeam value)
		{
			SetParentSeam(value, true);
		}
		protected void SetParentSeam(ISeam value, bool logOwnerWarning)
		{
			_parentSeam.SetValue(this, SetParentSeam_ValueInner, value, logOwnerWarning);
		}
		protected void SetParentSeamLazy(ISeam value, bool logOwnerWarning)
		{
			_parentSeam.SetLazyValue(this, SetParentSeam_ValueInner, value, logOwnerWarning);
		}
		private void SetParentSeam_ValueInner(ISeam value)
		{
			_parentSeam.SetValueInner(value);
		}

		public ISeam ParentSeam
		{
			get
			{
				return _parentSeam.Value;
			}
			set
			{
				SetParentSeam(value);
			}
		}
		/// <summary>
		/// A cut is always a seam-tree leaf: reads give null and any assignment throws.
		/// </summary>
		public ISeamTreeNode LeftChild
		{
			get
			{
				return null;
			}
			set
			{
				throw new ShapeException("Cut should not have seam tree children.");
			}
		}
		public ISeamTreeNode RightChild
		{
			get
			{
				return null;
			}
			set
			{
				throw new ShapeException("Cut should not have seam tree children.");
			}
		}

		#endregion

		#region IAreaShape

		private ShapeRegion2d _cutRegion = null;
		public Polygon2dObj GeoRegion
		{
			get
			{
				return _cutRegion;
			}
		}

		/// <summary>
		/// Null means not computed yet or no roll context; the getter resets it to null whenever
		/// there is no plan region or no roll product.
		/// </summary>
		private bool? _failed;
		public bool Failed
		{
			get
			{
				// With no plan region, or a surface product that is not a roll, the cut never
				// counts as failed.
				var plrgn = PlanRegion;
				if (plrgn == null)
				{
					_failed = null;
					return false;
				}
				var inRoll = plrgn.SurfaceProduct as IRollProduct;
				if (inRoll == null)
				{
					_failed = null;
					return false;
				}
				// A cached result is returned only after the context checks, so losing the roll
				// context still clears it.
				if (_failed != null)
					return _failed.Value;
				Angle layoutDir = plrgn.LayoutDirection;
				// Projects the region onto the direction at a right angle to the layout, which
				// gives the cut's extent across the roll.
				double len = GeoRegion.Project(layoutDir.RightAngle).Length;
				// The allowed width is the roll's estimating width stretched by the seam setting's
				// rate, for example 4000 × (1 + 0.02) = 4080, so a cut 4100 across fails.
				double limited = inRoll.EstimatingWidth * (1 + FepShape.Settings.GetSeamSetting(inRoll).StretchRate);
				_failed = GeoMath.AreGeoGreater(len, limited, 10);
				return _failed.Value;
			}
		}
		#endregion

		/// <summary>
		/// Walks up the Parent chain and returns the nearest ancestor that is an IPlanRegion, or
		/// null when none is found.
		/// </summary>
		public IPlanRegion PlanRegion
		{
			get
			{
				for(var parent = Parent; parent != null; parent = parent.Parent)
				{
					var plrgn = parent as IPlanRegion;
					if (plrgn != null)
						return plrgn;
				}
				return null;
			}
		}

		public Angle Rotation
		{
			get
			{
				return _rotation;
			}
			set
			{
				_rotation = value;
			}
		}

		public bool IsFirstCut
		{
			get
			{
				return _isFirstCut;
			}
			set
			{
				SetIsFirstCut(value);
			}
		}
		protected void SetIsFirstCut(bool value)
		{
			SetIsFirstCut(value, true);
		}
		protected void SetIsFirstCut(bool value, bool logOwnerWarning)
		{
			_isFirstCut.SetValue(this, SetIsFirstCut_ValueInner, value, logOwnerWarning);
		}
		protected void SetIsFirstCutLazy(bool value, bool logOwnerWarning)
		{
			_isFirstCut.SetLazyValue(this, SetIsFirstCut_ValueInner, value, logOwnerWarning);
		}
		private void SetIsFirstCut_ValueInner(bool value)
		{
			_isFirstCut.SetValueInner(value);
		}

		public bool IsStaggerable
		{
			get
			{
				return _isStaggerable;
			}
			set
			{
				SetIsStaggerable(value);
			}
		}
		protected void SetIsStaggerable(bool value)
		{
			SetIsStaggerable(value, true);
		}
		protected void SetIsStaggerable(bool value, bool logOwnerWarning)
		{
			_isStaggerable.SetValue(this, SetIsStaggerable_ValueInner, value, logOwnerWarning);
		}
		protected void SetIsStaggerableLazy(bool value, bool logOwnerWarning)
		{
			_isStaggerable.SetLazyValue(this, SetIsStaggerable_ValueInner, value, logOwnerWarning);
		}
		private void SetIsStaggerable_ValueInner(bool value)
		{
			_isStaggerable.SetValueInner(value);
		}

		public bool IsStaggerHead
		{
			get
			{
				return _isStaggerHead;
			}
			set
			{
				SetIsStaggerHead(value);
			}
		}
		protected void SetIsStaggerHead(bool value)
		{
			SetIsStaggerHead(value, true);
		}
		protected void SetIsStaggerHead(bool value, bool logOwnerWarning)
		{
			_isStaggerHead.SetValue(this, SetIsStaggerHead_ValueInner, value, logOwnerWarning);
		}
		protected void SetIsStaggerHeadLazy(bool value, bool logOwnerWarning)
		{
			_isStaggerHead.SetLazyValue(this, SetIsStaggerHead_ValueInner, value, logOwnerWarning);
		}
		private void SetIsStaggerHead_ValueInner(bool value)
		{
			_isStaggerHead.SetValueInner(value);
		}

		public int PieceCutIndexInRollCut
		{
			get
			{
				return _pieceCutIndexInRollCut;
			}
			set
			{
				_pieceCutIndexInRollCut = value;
			}
		}

		public int RollCutIndexInAllRolls
		{
			get
			{
				return _rollCutIndexInAllRolls;
			}
			set
			{
				_rollCutIndexInAllRolls = value;
			}
		}

		public string DyeLot
		{
			get
			{
				return _dyelot;
			}
			set
			{
				_dyelot = value;
			}
		}

		/// <summary>
		/// Built on every read by CutLabeling, not stored.
		/// </summary>
		public string CutLabel
		{
			get
			{
				return CutLabeling.GetRoomCutLabel(this);
			}
		}

		/// <summary>
		/// Initial values match the defaults FromXml uses for missing attributes.
		/// </summary>
		private Angle _rotation = Angle.Right;
		private ShapeValueSt<bool> _isFirstCut = new ShapeValueSt<bool>(false);
		private ShapeValueSt<bool> _isStaggerable = new ShapeValueSt<bool>(true); 
		private ShapeValueSt<bool> _isStaggerHead = new ShapeValueSt<bool>(false);
		private int _pieceCutIndexInRollCut = -1;
		private int _rollCutIndexInAllRolls = -1;
		private string _dyelot = null;
		private ShapeValueSt<Point2d> _labelPos = new ShapeValueSt<Point2d>();
		public Point2d LabelPos
		{
			get
			{
				return _labelPos;
			}
			set
			{
				SetLabelPos(value);
			}
		}
		protected void SetLabelPos(Point2d value)
		{
			SetLabelPos(value, true);
		}
		protected void SetLabelPos(Point2d value, bool logOwnerWarning)
		{
			_labelPos.SetValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
		}
		protected void SetLabelPosLazy(Point2d value, bool logOwnerWarning)
		{
			_labelPos.SetLazyValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
		}
		private void SetLabelPos_ValueInner(Point2d value)
		{
			_labelPos.SetValueInner(value);
		}

		/// <summary>
		/// Never null: the setter maps null to an empty string.
		/// </summary>
		private string _group = string.Empty;
		public string Group
		{
			get { return _group; }
			set { _group = value == null ? string.Empty : value; }
		}

		private int _groupIndex = -1;
		public int GroupIndex
		{
			get { return _groupIndex; }
			set { _groupIndex = value; }
		}
	}
}
