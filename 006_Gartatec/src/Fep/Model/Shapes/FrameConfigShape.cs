namespace Gartatec.Fep.Model.Shapes {
	using System.Xml;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Gartatec;
	using Gartatec.Xmlable;
	using Gartatec.GeometryLib;
using static Gartatec.Fep.Model.Shape;

	/// <summary>
	/// 地面墙弧线
	/// </summary>
	public abstract class FloorArc: FrameArc, IFloorLine {
		/// <summary>
		/// 无墙
		/// </summary>
		private ShapeValueSt<bool>		_missingWall;
		/// <summary>
		/// 墙
		/// </summary>
		private IWall					_wall;
		/// <summary>
		/// 墙断面
		/// </summary>
		private IWallSection			_wallSection;
		/// <summary>
		/// 被本墙体销洞的墙拉洞，动态计算得出。
		/// </summary>
		private ShapeDataList<IWallUnit>	_ownWallUnits;
		/// <summary>
		/// 在本墙体上销洞的墙拉洞，动态计算得出。
		/// </summary>
		private ShapeDataList<IWallUnit>	_dockWallUnits;
		/// <summary>
		/// 长度是否可变
		/// </summary>
		private ShapeValueSt<bool>		_lengthFixed;

		
		#region 修改属性使用接口
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		protected void SetMissingWall(bool value) {
			// Convenience overload that always asks the value holder to log owner warnings.
			this.SetMissingWall(value, true);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetMissingWall(bool value, bool logOwnerWarning) {
			// Stores through ShapeValueSt.SetValue, with SetMissingWall_ValueInner as the callback
			// that actually writes the value.
			_missingWall.SetValue(this, new SetShapeValue<bool>(this.SetMissingWall_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// Lazy设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetMissingWallLazy(bool value, bool logOwnerWarning) {
			// Same inner callback as SetMissingWall, but routed through SetLazyValue instead of
			// SetValue.
			_missingWall.SetLazyValue(this, new SetShapeValue<bool>(this.SetMissingWall_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// 设置实际的属性
		/// </summary>
		/// <param name="value"></param>
		private void SetMissingWall_ValueInner(bool value) {
			_missingWall.SetValueInner(value);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		protected void SetLengthFixed(bool value) {
			this.SetLengthFixed(value, true);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetLengthFixed(bool value, bool logOwnerWarning) {
			// Same pattern as SetMissingWall: SetValue with the private inner setter as callback.
			_lengthFixed.SetValue(this, new SetShapeValue<bool>(this.SetLengthFixed_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// Lazy设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetLengthFixedLazy(bool value, bool logOwnerWarning) {
			_lengthFixed.SetLazyValue(this, new SetShapeValue<bool>(this.SetLengthFixed_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// 设置实际的属性
		/// </summary>
		/// <param name="value"></param>
		private void SetLengthFixed_ValueInner(bool value) {
			_lengthFixed.SetValueInner(value);
		}
		#endregion

		/// <summary>
		/// Constructor of FloorArc
		/// </summary>
		public FloorArc() {
			// Every constructor runs Init, so the wall, the section and both unit lists exist
			// before any property is read.
			Init();
		}

		/// <summary>
		/// Constructor of FloorArc
		/// </summary>
		public FloorArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn) : base(ptFrom, ptTo, ptOn) {
			Init();
		}

		/// <summary>
		/// Constructor of FloorArc
		/// </summary>
		public FloorArc(Arc2dAbs rhs) : base(rhs) {
			Init();
		}

		/// <summary>
		/// 重新初始化
		/// </summary>
		private void Init() {
			//* none wall
			_missingWall	= new ShapeValueSt<bool>();
			
			//* floor line contents
			_wall 			= Factory.CreateWall(this);
			// Wall and section come from the factory with this arc as owner; FromXml later
			// replaces both.
			_wallSection	= Factory.CreateWallSection(this);
			
			//* wall unit
			_ownWallUnits	= new ShapeDataList<IWallUnit>(this);
			// Both unit lists are owned by this arc. FromXml fills them in place and never
			// replaces them.
			_dockWallUnits	= new ShapeDataList<IWallUnit>(this);
			
			_lengthFixed	= new ShapeValueSt<bool>();
		}
		
		/// <summary>
		/// 获取自身的类型
		/// </summary>
		override public ShapeType ShapeType {
			get { return ShapeType.FloorArc; }
		}
		
		/// <summary>
		/// 获取底线。封闭空间的底线和。
		/// </summary>
		public IList<Line2dObj> BaseLines {
			// Uses the straight-line algorithm, which casts this arc to ILineShape and measures
			// positions along its GeoLine.
			get { return FloorLine.GetBaseLines(this); }
		}

		/// <summary>
		/// 无墙
		/// </summary>
		virtual public bool MissingWall {
			get { return _missingWall.Value; }
			set { this.SetMissingWall(value); }
		}
		
		/// <summary>
		/// 墙
		/// </summary>
		public IWall Wall {
			get { return _wall; }
		}
		
		/// <summary>
		/// 墙断面
		/// </summary>
		public IWallSection WallSection {
			get { return _wallSection; }
		}
		
		/// <summary>
		/// 被本墙体销洞的墙拉洞，动态计算得出。
		/// </summary>
		public IEnumerable<IWallUnit> OwnWallUnits {
			get { return _ownWallUnits; }
		}
		
		/// <summary>
		/// 调整墙的方向
		/// </summary>
		public override void ReverseDirection() {
			// Base geometry is reversed first. As in FloorLine, the wall contents are mirrored
			// when a wall exists, which flips each own wall unit's side too. Without one, own wall
			// units only have their side flipped, and dock units are left as they are.
			base.ReverseDirection();
			if (!this.MissingWall && _wall != null) _wall.MirrorContentsByCenterX();
			else
				foreach (IWallUnit wu in _ownWallUnits)
					wu.FromLeft = !wu.FromLeft;
		}
		
		/// <summary>
		/// 在本墙体上销洞的墙拉洞，动态计算得出。
		/// </summary>
		public IEnumerable<IWallUnit> DockWallUnits {
			get { return _dockWallUnits; }
		}
		
		/// <summary>
		/// 长度是否可变
		/// </summary>
		public bool LengthFixed {
			get { return _lengthFixed.Value; }
			set { this.SetLengthFixed(value); }
		}
		
		/// <summary>
		/// 从源复制墙体的所有属性。返回true，表详细复制，false复制指针。
		/// </summary>
		/// <param name="model"></param>
		/// <param name="src"></param>
		virtual public bool CopyContentsFromSource(IModel model, IFloorLine src) {
			// Delegates to FloorLine.CopyContents, where every path returns false.
			return FloorLine.CopyContents(model, this, src);
		}
		
		/// <summary>
		/// 遍历，连接
		/// </summary>
		override public bool Traverse(IShapeEnumerator se) {
			// A skipped shape is neither entered nor left.
			if (se.Skip(this)) return false;
			
			se.OnEnter(this, typeof(IFloorLine));
			// The finally keeps OnEnter and OnLeave paired even when the base throws or returns
			// true.
			try {
				// A true from the base stops the whole walk and is passed up unchanged.
				if (base.Traverse(se)) return true;
			}
			finally {
				se.OnLeave(this, typeof(IFloorLine));
			}
			
			return false;
		}
		
		#region IXmlable 成员
		/// <summary>
		/// 从XML数据加载对象数据
		/// </summary>
		/// <param name="xmlEle"></param>
		/// <param name="cnt"></param>
		override public void 
		FromXml(XmlElement xmlEle, IXmlContext cnt) {
			//* base
			base.FromXml(xmlEle, cnt);
			
			//* none wall
			this.SetMissingWall(
				XmlToolkit.GetBoolAttribute(xmlEle, "missingWall", false)
			);
			
			//* floor line contents
			_wall = XmlToolkit.FromChildElement(xmlEle, cnt, "wall") as IWall;
			// The as cast leaves _wall null when no IWall comes back, and GetBaseLines checks for
			// that. An absent section is rebuilt from the factory, so WallSection stays non-null
			// for CopyContents, which reads its Thickness.
			_wallSection = XmlToolkit.FromChildElement(xmlEle, cnt, "wallSection") as IWallSection;
			
			//* some data may be not saved.
			if (_wallSection == null) _wallSection = Factory.CreateWallSection(this);
			
			//* wall unit
			XmlToolkit.FromChildElement<IWallUnit>(xmlEle, cnt, "ownWallUnits", _ownWallUnits);
			// Units are read into the lists created by Init.
			XmlToolkit.FromChildElement<IWallUnit>(xmlEle, cnt, "dockWallUnits", _dockWallUnits);
			// An absent lengthFixed attribute reads as false.
			this.SetLengthFixed(
				XmlToolkit.GetBoolAttribute(xmlEle, "lengthFixed", false)
			);
		}
		
		/// <summary>
		/// 保存对象数据到XML数据
		/// </summary>
		/// <param name="xmlEle"></param>
		/// <param name="cnt"></param>
		override public void 
		ToXml(XmlElement xmlEle, IXmlContext cnt) {
			//* base
			base.ToXml(xmlEle, cnt);
			
			//* none wall
			XmlToolkit.SetAttribute(xmlEle, "missingWall", _missingWall.Value);
			
			//* floor line contents
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "wall", _wall);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "wallSection", _wallSection);

			//* wall unit
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "ownWallUnits", _ownWallUnits);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "dockWallUnits", _dockWallUnits);
			
			// The cast reads the stored value through ShapeValueSt's conversion to bool. false is
			// passed as the default.
			XmlToolkit.SetAttribute(xmlEle, "lengthFixed", (bool)_lengthFixed, false);
		}
		#endregion
	}
	
	
	/// <summary>
	/// 天花板线
	/// </summary>
	public abstract class CeilingLine: FrameLine, ICeilingLine {
		/// <summary>
		/// 地面墙线
		/// </summary>
		private ShapeValueSt<IFloorLine> _floorLine;

		public CeilingLine()
		{
		}

		public CeilingLine(Point2d from, Point2d to) : base(from, to)
		{
		}

		public CeilingLine(Line2dAbs rhs) : base(rhs)
		{
		}
		
		/// <summary>
		/// 获取自身的类型
		/// </summary>
		override public ShapeType ShapeType {
			get { return ShapeType.CeilingLine; }
		}
		
		/// <summary>
		/// 地面墙线
		/// </summary>
		public IFloorLine FloorLine {
			// UpdatePolygon uses this link as the key that matches a ceiling line to its floor
			// line.
			get { return _floorLine.Value; }
			set { this.SetFloorLine(value); }
		}
		
		/// <summary>
		/// 遍历，连接
		/// </summary>
		override public bool Traverse(IShapeEnumerator se) {
			if (se.Skip(this)) return false;
			
			se.OnEnter(this, typeof(ICeilingLine));
			try {
				if (base.Traverse(se)) return true;
			}
			finally {
				se.OnLeave(this, typeof(ICeilingLine));
			}
			
			return false;
		}
		
		#region IXmlable 成员
		/// <summary>
		/// 从XML数据加载对象数据
		/// </summary>
		/// <param name="xmlEle"></param>
		/// <param name="cnt"></param>
		override public void 
		FromXml(XmlElement xmlEle, IXmlContext cnt) {
			base.FromXml(xmlEle, cnt);
			// Assigned through the property, so loading goes through SetFloorLine with owner
			// warnings on.
			FloorLine = XmlToolkit.FromChildElement(xmlEle, cnt,
				"floorLine") as IFloorLine;
		}
		
		/// <summary>
		/// 保存对象数据到XML数据
		/// </summary>
		/// <param name="xmlEle"></param>
		/// <param name="cnt"></param>
		override public void 
		ToXml(XmlElement xmlEle, IXmlContext cnt) {
			base.ToXml(xmlEle, cnt);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "floorLine", FloorLine);
		}
		#endregion

		#region 修改属性使用接口
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		protected void SetFloorLine(IFloorLine value) {
			this.SetFloorLine(value, true);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetFloorLine(IFloorLine value, bool logOwnerWarning) {
			// Same SetValue-plus-inner-callback pattern as the floor line setters.
			_floorLine.SetValue(this, new SetShapeValue<IFloorLine>(this.SetFloorLine_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// Lazy设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetFloorLineLazy(IFloorLine value, bool logOwnerWarning) {
			_floorLine.SetLazyValue(this, new SetShapeValue<IFloorLine>(this.SetFloorLine_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// 设置实际的属性
		/// </summary>
		/// <param name="value"></param>
		private void SetFloorLine_ValueInner(IFloorLine value) {
			_floorLine.SetValueInner(value);
		}
		#endregion
	}
	
	
	/// <summary>
	/// 地面墙线
	/// </summary>
	public abstract class FloorLine: FrameLine, IFloorLine {
		/// <summary>
		/// 无墙
		/// </summary>
		private ShapeValueSt<bool>		_missingWall;
		/// <summary>
		/// 墙
		/// </summary>
		private IWall					_wall;
		/// <summary>
		/// 墙断面
		/// </summary>
		private IWallSection			_wallSection;
		/// <summary>
		/// 被本墙体销洞的墙拉洞，动态计算得出。
		/// </summary>
		private ShapeDataList<IWallUnit>	_ownWallUnits;
		/// <summary>
		/// 在本墙体上销洞的墙拉洞，动态计算得出。
		/// </summary>
		private ShapeDataList<IWallUnit>	_dockWallUnits;
		/// <summary>
		/// 长度是否可变
		/// </summary>
		private ShapeValueSt<bool>		_lengthFixed;

		
		#region 修改属性使用接口
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		protected void SetMissingWall(bool value) {
			this.SetMissingWall(value, true);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetMissingWall(bool value, bool logOwnerWarning) {
			_missingWall.SetValue(this, new SetShapeValue<bool>(this.SetMissingWall_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// Lazy设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetMissingWallLazy(bool value, bool logOwnerWarning) {
			_missingWall.SetLazyValue(this, new SetShapeValue<bool>(this.SetMissingWall_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// 设置实际的属性
		/// </summary>
		/// <param name="value"></param>
		private void SetMissingWall_ValueInner(bool value) {
			_missingWall.SetValueInner(value);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		protected void SetLengthFixed(bool value) {
			this.SetLengthFixed(value, true);
		}
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetLengthFixed(bool value, bool logOwnerWarning) {
			_lengthFixed.SetValue(this, new SetShapeValue<bool>(this.SetLengthFixed_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// Lazy设置属性
		/// </summary>
		/// <param name="value"></param>
		/// <param name="logOwnerWarning"></param>
		protected void SetLengthFixedLazy(bool value, bool logOwnerWarning) {
			_lengthFixed.SetLazyValue(this, new SetShapeValue<bool>(this.SetLengthFixed_ValueInner), value, logOwnerWarning);
		}
		/// <summary>
		/// 设置实际的属性
		/// </summary>
		/// <param name="value"></param>
		private void SetLengthFixed_ValueInner(bool value) {
			_lengthFixed.SetValueInner(value);
		}
		#endregion

		/// <summary>
		/// Constructor of FloorLine
		/// </summary>
		public FloorLine() {
			Init();
		}

		/// <summary>
		/// Constructor of FloorLine
		/// </summary>
		public FloorLine(Point2d from, Point2d to) : base(from, to) {
			Init();
		}

		/// <summary>
		/// Constructor of FloorLine
		/// </summary>
		public FloorLine(Line2dAbs rhs) : base(rhs) {
			Init();
		}

		/// <summary>
		/// 重新初始化
		/// </summary>
		private void Init() {
			//* none wall
			_missingWall	= new ShapeValueSt<bool>();
			
			//* floor line contents
			_wall 			= Factory.CreateWall(this);
			_wallSection	= Factory.CreateWallSection(this);
			
			//* wall unit
			_ownWallUnits	= new ShapeDataList<IWallUnit>(this);
			_dockWallUnits	= new ShapeDataList<IWallUnit>(this);
			
			_lengthFixed	= new ShapeValueSt<bool>();
		}
		
		/// <summary>
		/// 获取自身的类型
		/// </summary>
		override public ShapeType ShapeType {
			get { return ShapeType.FloorLine; }
		}
		
		/// <summary>
		/// A single zero-length array is shared by every line without a wall. Callers must not add
		/// to it, because Add on an array seen as IList throws NotSupportedException.
		/// </summary>
		private static IList<Line2dObj>	_emptyBaseLines = new Line2dObj[0];

		/// <summary>
		/// 获取底线。封闭空间的底线和。
		/// </summary>
		internal static IList<Line2dObj> GetBaseLines(IFloorLine fl) {
			// A line flagged as missing its wall, or with no wall loaded, has no base lines.
			if (fl.MissingWall || fl.Wall == null) return _emptyBaseLines;
			
			List<Line2dObj> lns = new List<Line2dObj>();
			// Throws InvalidCastException if fl is not an ILineShape.
			Line2dObj ln = ((ILineShape)fl).GeoLine;
			double length = ln.Length;
			if (fl.Wall.WallBaseLayer != null) {
				foreach (IWallLayerBorder wlb in fl.Wall.WallBaseLayer.TopBorderLines) {
					Point2d pn0 = ln.GetPointOnPosition(length - ((ILineShape)wlb).GeoLine.From.X);
					Point2d pn1 = ln.GetPointOnPosition(length - ((ILineShape)wlb).GeoLine.To.X);
					// With a base layer, its top borders are used and each sub-line runs from pn0
					// to pn1.
					Line2dObj tlineShpLin = ln.GetSubLine(pn0, pn1);
					lns.Add(tlineShpLin);
				}
			}
			else {
				foreach (IWallLayer wl in fl.Wall.WallLayers) {
					// Without a base layer, only layers whose rectangle bottom is geometrically
					// equal to 0 add their bottom borders.
					if (!GeoMath.AreGeoEqual(wl.LayerRect.Bottom, 0)) continue;
					
					foreach (IWallLayerBorder wlb in wl.BottomBorderLines) {
						Point2d pn0 = ln.GetPointOnPosition(length - ((ILineShape)wlb).GeoLine.From.X);
						Point2d pn1 = ln.GetPointOnPosition(length - ((ILineShape)wlb).GeoLine.To.X);
						// This branch passes pn1 before pn0, the opposite order to the base-layer
						// branch.
						Line2dObj tlineShpLin = ln.GetSubLine(pn1, pn0);
						lns.Add(tlineShpLin);
					}
				}
			}
			
			return lns;
		}
		
		/// <summary>
		/// 获取底线。封闭空间的底线和。
		/// </summary>
		public IList<Line2dObj> BaseLines {
			get { return FloorLine.GetBaseLines(this); }
		}

		/// <summary>
		/// 无墙
		/// </summary>
		virtual public bool MissingWall {
			get { return _missingWall.Value; }
			set { this.SetMissingWall(value); }
		}
		
		/// <summary>
		/// 墙
		/// </summary>
		public IWall Wall {
			get { return _wall; }
		}
		
		/// <summary>
		/// 墙断面
		/// </summary>
		public IWallSection WallSection {
			get { return _wallSection; }
		}
		
		/// <summary>
		/// 被本墙体销洞的墙拉洞，动态计算得出。
		/// </summary>
		public IEnumerable<IWallUnit> OwnWallUnits {
			get { return _ownWallUnits; }
		}
		
		/// <summary>
		/// 调整墙的方向
		/// </summary>
		public override void ReverseDirection() {
			base.ReverseDirection();
			// Mirroring runs after the base reversal and only when a wall exists. A missing wall
			// keeps its contents untouched.
			if (!this.MissingWall && _wall != null) _wall.MirrorContentsByCenterX();
		}
		
		/// <summary>
		/// 在本墙体上销洞的墙拉洞，动态计算得出。
		/// </summary>
		public IEnumerable<IWallUnit> DockWallUnits {
			get { return _dockWallUnits; }
		}
		
		/// <summary>
		/// 长度是否可变
		/// </summary>
		public bool LengthFixed {
			get { return _lengthFixed.Value; }
			set { this.SetLengthFixed(value); }
		}
		
		/// <summary>
		/// 从源复制墙体的所有属性。返回true，表详细复制，false复制指针。
		/// </summary>
		/// <param name="model"></param>
		/// <param name="src"></param>
		virtual public bool CopyContentsFromSource(IModel model, IFloorLine src) {
			return FloorLine.CopyContents(model, this, src);
		}
		internal static bool CopyContents(IModel model, IFloorLine tar, IFloorLine src) {
			// A null source, or copying onto itself, changes nothing.
			if (src == null || tar == src) return false;
			
			// Thickness is copied even when the source has no wall.
			tar.WallSection.Thickness = src.WallSection.Thickness;
			// MissingWall is set first because it decides whether wall contents are copied.
			tar.MissingWall = src.MissingWall;
			// Contents are copied only into a target that has a wall, within the target's parent
			// prism.
			if (!tar.MissingWall)
				tar.Wall.CopyWallContents(model, Shape.GetParentShape<IPrism>(tar), src.Wall, true);
			// Returns false on every path, including after a full copy.
			return false;
		}
		
		/// <summary>
		/// 遍历，连接
		/// </summary>
		override public bool Traverse(IShapeEnumerator se) {
			if (se.Skip(this)) return false;
			
			se.OnEnter(this, typeof(IFloorLine));
			try {
				if (base.Traverse(se)) return true;
			}
			finally {
				se.OnLeave(this, typeof(IFloorLine));
			}
			
			return false;
		}
		
		#region IXmlable 成员
		/// <summary>
		/// 从XML数据加载对象数据
		/// </summary>
		/// <param name="xmlEle"></param>
		/// <param name="cnt"></param>
		public override void 
		FromXml(XmlElement xmlEle, IXmlContext cnt) {
			//* base
			base.FromXml(xmlEle, cnt);
			
			//* none wall
			this.SetMissingWall(
				XmlToolkit.GetBoolAttribute(xmlEle, "missingWall", false)
			);
			
			//* floor line contents
			_wall = XmlToolkit.FromChildElement(xmlEle, cnt, "wall") as IWall;
			// The as cast leaves _wall null when no IWall comes back. The section falls back to a
			// factory-built one, so WallSection is never null after loading.
			_wallSection = XmlToolkit.FromChildElement(xmlEle, cnt, "wallSection") as IWallSection;
			
			//* some data may be not saved.
			if (_wallSection == null) _wallSection = Factory.CreateWallSection(this);
			
			//* wall unit
			XmlToolkit.FromChildElement<IWallUnit>(xmlEle, cnt, "ownWallUnits", _ownWallUnits);
			// Both lists keep their identity. Loading adds into them.
			XmlToolkit.FromChildElement<IWallUnit>(xmlEle, cnt, "dockWallUnits", _dockWallUnits);
			// Defaults to false when the attribute is absent.
			this.SetLengthFixed(
				XmlToolkit.GetBoolAttribute(xmlEle, "lengthFixed", false)
			);
		}
		
		/// <summary>
		/// 保存对象数据到XML数据
		/// </summary>
		/// <param name="xmlEle"></param>
		/// <param name="cnt"></param>
		public override void 
		ToXml(XmlElement xmlEle, IXmlContext cnt) {
			//* base
			base.ToXml(xmlEle, cnt);
			
			//* none wall
			XmlToolkit.SetAttribute(xmlEle, "missingWall", _missingWall.Value, false);
			
			//* floor line contents
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "wall", _wall);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "wallSection", _wallSection);

			//* wall unit
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "ownWallUnits", _ownWallUnits);
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "dockWallUnits", _dockWallUnits);
			
			// Written with false as the default value.
			XmlToolkit.SetAttribute(xmlEle, "lengthFixed", (bool)_lengthFixed, false);
		}
		#endregion
	}

	#region CeilingPolygon
	/// <summary>
	/// 天花板拉洞,由外部唯一指向
	/// </summary>
	[Xmlable("CeilingPolygon", IsUnique=false, OnlyRefByOwner=true)]
	class CeilingPolygon : FramePolygon<ICeilingLine> {
		/// <summary>
		/// Leaves the parent unset, so Ceiling is null until it is assigned.
		/// </summary>
		protected CeilingPolygon() {
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="ceiling"></param>
		public CeilingPolygon(ICeiling ceiling) : base(ceiling) {
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="rhs"></param>
		/// <param name="copyLineData"></param>
		public CeilingPolygon(ICeiling ceiling, Polygon2dObj rhs, bool copyLineData) : this(ceiling) {
			// Builds one ceiling line per source line, in order. Arcs keep From, To and OnArc;
			// anything else becomes a straight line from From to To. New lines have no floor link.
			for (int i = 0; i < rhs.Lines.Count; i++) {
				Line2dObj ln = rhs.Lines[i];
				ICeilingLine cl;
				if (ln is Arc2dAbs) {
					//* Arc
					Arc2dAbs ar = (Arc2dAbs)ln;
					cl = Shape.Factory.CreateCeilingArc(ar.From, ar.To, ar.OnArc);
				}
				else {
					//* Line
					cl = Shape.Factory.CreateCeilingLine(ln.From, ln.To);
				}
				// Line Data is shared only when copyLineData is true.
				if (copyLineData) cl.GeoLine.Data = ln.Data;
				_frameLines.Add(cl);
			}
		}
		
		
		/// <summary>
		/// 天花板
		/// </summary>
		internal ICeiling Ceiling {
			// Null when the parent is not an ICeiling.
			get { return _parentShape as ICeiling; }
			set { _parentShape = value; }
		}
		
		/// <summary>
		/// 指向地面或天花板FramePolygon
		/// </summary>
		internal IFloorLine FloorPolygon {
			get {
				// Returns the first floor link that is set, scanning lines in order. Returns null
				// for an empty outline or when no line is linked.
				for (int i = 0; i < _frameLines.Count; i++) {
					IFloorLine fl = _frameLines[i].FloorLine;
					if (fl != null) return fl;
				}
				return null;
			}
		}
		
		/// <summary>
		/// 更新Lines
		/// </summary>
		/// <param name="fp"></param>
		internal void UpdatePolygon(FloorPolygon fp, Matrix2d mt, bool revertDir) {
			//* 空拉洞
			if (fp.Lines.Count == 0) {
				// An empty floor outline empties the ceiling outline and skips the reverse step.
				_frameLines.Clear();
				return;
			}
			
			//* 处理
			Dictionary<IFloorLine, ICeilingLine> info = new Dictionary<IFloorLine, ICeilingLine>();
			// Indexes the current ceiling lines by floor line so matching lines are reused rather
			// than recreated. Unlinked lines are dropped. If two lines share a floor line, the
			// later one wins.
			foreach (ICeilingLine cl in _frameLines) {
				if (cl.FloorLine != null) info[cl.FloorLine] = cl;
			}
			
			// Collected separately and handed to _frameLines.Update after the loop. When revertDir
			// is set, ReverseDirection then runs on the updated lines.
			List<ICeilingLine> frameLines = new List<ICeilingLine>();

			// Output order follows the floor outline's FrameLines.
			foreach(IFloorLine fl in fp.FrameLines) {
				ICeilingLine cl;
				// cl stays null when no existing line matches.
				info.TryGetValue(fl, out cl);

				if (fl.ShapeType == ShapeType.FloorArc) {
					Arc2dAbs ar = ((ILineShape)fl).GeoLine as Arc2dAbs;
					Point2d ptFrom = ar.From;
					Point2d ptTo = ar.To;
					Point2d ptOnArc = ar.OnArc;

					// The arc is carried to the ceiling by transforming its three defining points
					// with mt.
					mt.Transform(ref ptFrom);
					mt.Transform(ref ptTo);
					mt.Transform(ref ptOnArc);
					
					// An existing line is reused only when it is already an arc. Otherwise a new
					// arc shape replaces it.
					if (cl == null || cl.ShapeType != ShapeType.CeilingArc) {
						cl = Shape.Factory.CreateCeilingArc(ptFrom, ptTo, ptOnArc);
					}
					else {
						Arc2dAbs ln = ((ILineShape)cl).GeoLine as Arc2dAbs;
						ln.From = ptFrom;
						ln.To = ptTo;
						ln.OnArc = ptOnArc;
					}
				}
				else {
					Point2d ptFrom = ((ILineShape)fl).GeoLine.From;
					Point2d ptTo = ((ILineShape)fl).GeoLine.To;
					
					mt.Transform(ref ptFrom);
					mt.Transform(ref ptTo);
					
					// A straight floor line reuses only a non-arc ceiling line.
					if (cl == null || cl.ShapeType == ShapeType.CeilingArc) {
						cl = Shape.Factory.CreateCeilingLine(ptFrom, ptTo);
					}
					else {
						((ILineShape)cl).GeoLine.From = ptFrom;
						((ILineShape)cl).GeoLine.To = ptTo;
					}
				}
				
				// Needed for newly created lines, which start unlinked. For reused lines it sets
				// the same link again.
				cl.FloorLine = fl;	//* 注意再次赋值
				
				frameLines.Add(cl);
			}
			
			//* 保存
			_frameLines.Update(frameLines);
			
			//* 天花板与地面必需方向相同
			if (revertDir) this.ReverseDirection();
		}
	}
	#endregion
}
