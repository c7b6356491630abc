/*
 * Models a tile product whose outline is a rectangle, a regular triangle, hexagon or dodecagon, or
 * an arbitrary polygon, and keeps that outline in step with its width, length and edge-length
 * values. For regular shapes the stored length is the master dimension, and width and edge length
 * are derived from it by fixed ratios. For irregular shapes both come from the outline's bounding
 * box. Every size or type change leads to UpdateTileShape, which rebuilds the polygon, centres its
 * bounding box on the origin and raises TileShapeChanged when the geometry differs. CopyDataFrom
 * and the XML methods move the same fields in and out, and CopyDataFrom can also report
 * model-level shape changes with the old and new outlines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Gartatec.Production
{
	// Tile的形状定义

	[Xmlable("TileProduct", IsUnique = true)]
	public class TileProduct:AreaProduct, ITileProduct
	{
		protected TileCalcMethod _calcMethod = TileCalcMethod.WasteAddon;
		/// <summary>
		/// Minimum waste kept with two decimal places of precision; the PreMinCalcWaste setter
		/// stores the value exactly as given.
		/// </summary>
		protected PrecisionDouble _minCalcWaste = new PrecisionDouble(0, 2);
		protected static double DEFAULT_LENGTH = 200;

		/// <summary>
		/// Raw dimensions. For regular shapes only _length is meaningful, and the public Pre*
		/// getters derive the rest from it.
		/// </summary>
		protected PrecisionDouble _width = new PrecisionDouble(DEFAULT_LENGTH, 0);
		protected PrecisionDouble _length = new PrecisionDouble(DEFAULT_LENGTH, 0);

		protected PrecisionDouble _thickness = new PrecisionDouble(10, 0);

		protected TilePolyType _polyType = TilePolyType.Rectangle;

		/// <summary>
		/// Outline whose bounding box is centred on the origin after each UpdateTileShape; callers
		/// only ever receive clones of it, through TilePolygon.
		/// </summary>
		protected Polygon2d _shape = new Polygon2d();

		/// <summary>
		/// Handler stores for the two shape events; the event accessors and raisers below go
		/// through them.
		/// </summary>
		private IEventHandlerMgr _TileShapeChangedMgr = EventHandlerMgr.Create();
		private IEventHandlerMgr<TileShapeChangedEventArgs> TileShapeChangedInModelMgr = EventHandlerMgr.Create<TileShapeChangedEventArgs>();

		#region 构造

		/// <summary>
		/// Parameterless construction also sets the unit-system default size and builds the shape,
		/// so Clone starts from a valid tile before copying into it.
		/// </summary>
		protected TileProduct()
		{
			InitTileSize();
			UpdateTileShape();
		}

		/// <summary>
		/// With initTileShape false the field initializers stand (200 by 200, thickness 10), and
		/// _shape stays an empty polygon until a later UpdateTileShape, such as the one in
		/// FromXmlTile.
		/// </summary>
		protected TileProduct(bool initTileShape)
		{
			if (initTileShape)
			{
				InitTileSize();
				UpdateTileShape();
			}
		}

		internal TileProduct(ProductTypeExt typeExt)
			:
			base(typeExt)
		{
			InitTileSize();
			UpdateTileShape();
		}

		protected TileProduct(ProductTypeExt typeExt, bool initTileShape)
			: base(typeExt)
		{
			if (initTileShape)
			{
				InitTileSize();
				UpdateTileShape();
			}
		}
		#endregion

		#region Clone
		public override IProduct Clone()
		{
            TileProduct result = new TileProduct();
			result.CopyDataFrom(this);
			return result;
		}
		#endregion
		#region 复制数据

		/// <summary>
		/// Copies tile fields from another TileProduct and then the base data. With modifyInModel
		/// the shape is refreshed and snapshotted first, so the later congruence test compares
		/// against the outline as it stood before the copy.
		/// </summary>
		public override void CopyDataFrom(IProduct newValue, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
		{
			if (newValue == null || ReferenceEquals(this, newValue))
				return;

			if(modifyInModel)
				UpdateTileShape();

			// The snapshot is taken only in model mode; otherwise oldShape stays null and the
			// in-model event is never considered.
			Polygon2d oldShape = modifyInModel && _shape!=null ? _shape.ClonePolygon(false) : null;

			var tp = newValue as TileProduct;
            if (tp != null && !ReferenceEquals(tp, this))
            {
                _calcMethod = tp._calcMethod;
                _minCalcWaste = tp._minCalcWaste;

                _width = tp._width;
                _length = tp._length;
                _thickness = tp._thickness;
                _polyType = tp._polyType;
                // A deep clone, so later edits to one tile's outline do not reach the other.
                _shape = tp._shape.ClonePolygon(true);
                UpdateTileShape();
            }

			base.CopyDataFrom(newValue, pct, modifyInModel);

			if (modifyInModel)
				UpdateTileShape();

			// TileShapeChanged is raised on every copy from another object, even when nothing
			// changed, while the in-model event also needs a non-congruent outline.
			OnTileShapeChanged();

			if (modifyInModel && !GeoApiPoly.AreCongruent(oldShape, _shape, true))
				OnTileShapeChangedInModel(oldShape, _shape);
		}

        /// <summary>
        /// Compares base data first, then calc settings, shape type, derived width and length, raw
        /// thickness and outline geometry; the first mismatch returns false.
        /// </summary>
        public override bool IsSameWith(IProduct rhsI, ProdCompareType cmpt)
        {
            if (ReferenceEquals(this, rhsI))
                return true;

            if (!base.IsSameWith(rhsI, cmpt))
                return false;

            var rhs = rhsI as TileProduct;
            if (rhs == null)
                return false;

            if (CalcMethod != rhs.CalcMethod)
                return false;

            if (MinCalcWaste != rhs.MinCalcWaste)
                return false;

            if (PolyType != rhs.PolyType)
                return false;

            if (PreWidth != rhs.PreWidth)
                return false;

            if (PreLength != rhs.PreLength)
                return false;

            if (_thickness != rhs._thickness)
                return false;

            if (!Polygon2dObj.AreGeometoryEqual(_shape, rhs._shape))
                return false;

            return true;
        }
		#endregion

		#region 尺寸
		/// <summary>
		/// A 200 by 300 metric tile reads as the two millimetre strings joined by " x "; imperial
		/// systems print inch fractions instead.
		/// </summary>
		public override string SizeDesc
		{
			get
			{
				LengthUnit lengthUnit;
				if (Measure.CurrentSystem == MeasureSystem.Imperial)
					lengthUnit = LengthUnit.InchFraction;
				else
					lengthUnit = LengthUnit.Millimeter;
				return Measure.LengthToString(PreWidth, lengthUnit) + " x " + Measure.LengthToString(PreLength, lengthUnit);
			}
		}
		#endregion

		#region 计算方式
		/// <summary>
		/// 计算方式
		/// </summary>
		[ProductProperty(ProductChangeAffect.Estimation)]
		public virtual TileCalcMethod CalcMethod
		{
			get { return _calcMethod; }
			set
			{
				if (_calcMethod == value)
					return;
				_calcMethod = value;
				OnPropertyChanged("CalcMethod");
			}
		}

		#endregion

		#region 最少计算裁切值
		/// <summary>
		/// 最少计算裁切值
		/// </summary>
		public double MinCalcWaste
		{
			get { return _minCalcWaste.Value; }
		}

		/// <summary>
		/// 最少计算裁切值
		/// </summary>
		[ProductProperty(ProductChangeAffect.Estimation)]
		public PrecisionDouble PreMinCalcWaste
		{
			get { return _minCalcWaste; }
			set
			{
				double v = Math.Max(0, value.Value);
				v = Math.Min(value.Value, 0.5);
				if (_minCalcWaste == value)
					return;
				_minCalcWaste = value;
				OnPropertyChanged("MinCalcWaste");
				OnPropertyChanged("PreMinCalcWaste");
			}
		}
		#endregion

		#region 恢复尺寸
		/// <summary>
		/// 恢复初始尺寸数据, 包括Size, CutWaste(用于计算)
		/// </summary>
		public override void ResetSize()
		{
			// Restores the unit-system default square and rebuilds the outline from it.
			InitTileSize();
			UpdateTileShape();
		}

		/// <summary>
		/// The defaults depend on the measure system in effect at call time. Setting PolyType last
		/// switches any other type back to Rectangle, which also copies length into width.
		/// </summary>
		private void InitTileSize()
		{
			PrecisionDouble width;
			PrecisionDouble thick;
			if (Measure.CurrentSystem == MeasureSystem.Imperial)
			{
				width = new PrecisionDouble(304.79999999999995, LengthPrecision.Millimeter); // 12 inch
				thick = new PrecisionDouble(9.524999999999999, LengthPrecision.Millimeter);
			}
			else
			{
				width = new PrecisionDouble(200, LengthPrecision.Millimeter);
				thick = new PrecisionDouble(10, LengthPrecision.Millimeter);
			}

			PreWidth = width;
			PreLength = width;
			PreThickness = thick;
			PolyType = TilePolyType.Rectangle;
			// A null property name signals that every property may have changed.
			OnPropertyChanged(null);
		}
		#endregion

		#region 形状
		/// <summary>
		/// 砖大样. 结果被转换为以砖的Rect.Center为原点
		/// </summary>
		[ProductProperty(ProductChangeAffect.Both)]
		public Polygon2d TilePolygon
		{
			get
			{
				// Returns a copy so callers cannot alter the stored outline.
				return _shape.ClonePolygon(false);
			}
		}
		/// <summary>
		/// 砖的形状
		/// </summary>
		[ProductProperty(ProductChangeAffect.Both)]
		public TilePolyType PolyType
		{
			get { return _polyType; }
			// Switching to Rectangle turns the tile into a square of the current length. The
			// regular types clear _width, because their width is derived from _length. Irregular
			// keeps both fields, and the outline is rebuilt in every case.
			set
			{
				if (_polyType == value)
					return;
				_polyType = value;
				switch (_polyType)
				{
					case TilePolyType.Rectangle:
						_width = _length;
						break;
					case TilePolyType.RegularTriangle:
					case TilePolyType.RegularHexagon:
					case TilePolyType.RegularDodecagon:
						_width = default(PrecisionDouble);
						break;
				}
				UpdateTileShape();
				OnPropertyChanged(null);
			}
		}

		/// <summary>
		/// 根据PolyType, PreWidth和PreLength创建Shape
		/// </summary>
		protected void UpdateTileShape()
		{
			if (_shape == null)
				_shape = new Polygon2d();

			// The previous outline is cloned first so the event fires only on a real geometric
			// change.
			Polygon2dObj old = _shape.ClonePolygonOrRegion(false);

			switch (_polyType)
			{
				case TilePolyType.Rectangle:
					_shape.CreateRect(new Rect2d(0, Width, Length, 0));
					break;
				case TilePolyType.RegularTriangle:
					{
						double len = EdgeLength;
						// Circumradius of an equilateral triangle is edge/(2·sin 60°), e.g. edge
						// 200 gives about 115.47.
						double rad = len/(2*Math.Sin(Math.PI/3));

						_shape.CreateRegular(new Point2d(0, 0), rad, 3);
					}
					break;
				case TilePolyType.RegularHexagon:
					{
						double len = EdgeLength;
						// A regular hexagon's circumradius equals its edge, so the edge is passed
						// directly as the radius.
						_shape.CreateRegular(new Point2d(0, 0), len, 6);
					}
					break;
				case TilePolyType.RegularDodecagon:
					{
						double len = EdgeLength;
						// Circumradius is edge/(2·sin 15°), e.g. edge 53.59 gives about 103.5.
						double rad = len/(2*Math.Sin(Math.PI/12));

						_shape.CreateRegular(new Point2d(0, 0), rad, 12);
					}
					break;
				// Irregular (and any other value) keeps the existing outline, falling back to a
				// rectangle if it has fewer than three lines. Width is then taken from the
				// bounding height and length from the bounding width.
				default:
					if (_shape==null || _shape.Lines.Count < 3)
						_shape.CreateRect(new Rect2d(0, Width, Length, 0));
					Rect2d r = _shape.BoundingRect;
					_width = new PrecisionDouble(r.Height);
					_length = new PrecisionDouble(r.Width);
					break;
			}

			// Moves the bounding-box centre to the origin, so every rebuilt outline ends up
			// centred there, whatever placement CreateRect or CreateRegular produced.
			_shape.Offset(-(Vector2d)_shape.BoundingRect.Center);

			if (!Polygon2dObj.AreGeometoryEqual(old, _shape))
				OnTileShapeChanged();
			OnPropertyChanged(null);
		}

		/// <summary>
		/// 边长
		/// </summary>
		public double EdgeLength
		{
			get { return PreEdgeLength.Value; }
		}

		/// <summary>
		/// 边长
		/// </summary>
		[ProductProperty(ProductChangeAffect.Both)]
		public PrecisionDouble PreEdgeLength
		{
			get
			{
				// The edge is derived from length per type. A triangle's edge equals its length,
				// and a hexagon's is half its length. A dodecagon's is length·tan 15°, so 200
				// gives about 53.59. Rectangle and Irregular yield 0, and the length's precision
				// is carried over.
				double v = 0;
				switch (_polyType)
				{
					case TilePolyType.RegularTriangle:
						v = _length.Value;
						break;
					case TilePolyType.RegularHexagon:
						v = _length.Value/2;
						break;
					case TilePolyType.RegularDodecagon:
						v = _length.Value*RegularDodecagonLengthToEdge;
						break;
				}
				return new PrecisionDouble(v, _length.Precision);
			}
			set
			{
				// Non-positive or unchanged values are ignored. The setter inverts the getter's
				// ratio and goes through PreLength, which rebuilds the shape; for Rectangle and
				// Irregular nothing happens.
				if(value.Value.AreGeoLessOrEqual(0) || PreEdgeLength == value)
					return;
				switch (_polyType)
				{
					case TilePolyType.RegularTriangle:
						PreLength = value;
						break;
					case TilePolyType.RegularHexagon:
						PreLength = new PrecisionDouble(value.Value*2, value.Precision);
						break;
					case TilePolyType.RegularDodecagon:
						PreLength = new PrecisionDouble(value.Value/RegularDodecagonLengthToEdge, value.Precision);
						break;
				}
			}
		}

		/// <summary>
		/// 宽度. 仅用于计算, 非用户输入
		/// </summary>
		public double Width
		{
			get { return PreWidth.Value; }
		}
		/// <summary>
		/// 宽度. 仅用于计算, 非用户输入
		/// </summary>
		[ProductProperty(ProductChangeAffect.Both)]
		public PrecisionDouble PreWidth
		{
			get
			{
				// Width is derived per type. A dodecagon's width equals its length. A hexagon's is
				// length·cos 30°, and a triangle's is length·tan 60°/2, the triangle height; with
				// length 200 both give about 173.2. Irregular reads the outline's bounding height.
				switch (_polyType)
				{
					case TilePolyType.RegularDodecagon:
						return _length;
					case TilePolyType.RegularHexagon:
						return new PrecisionDouble(_length.Value*RegularHexagonLengthtoWidth, _length.Precision);
					case TilePolyType.RegularTriangle:
						return new PrecisionDouble(_length.Value*RegularTriangleLengthtoWidth, _length.Precision);
					case TilePolyType.Irregular:
						return new PrecisionDouble(_shape.BoundingRect.Height, _length.Precision);
					default:
						return _width;
				}
			}
			set
			{
				// Only rectangles accept a width; for every other type the setter returns
				// silently.
				if (_polyType != TilePolyType.Rectangle)
					return;
				if(value.Value.AreGeoLessOrEqual(0)  || _width == value)
					return;
				_width = value;
				UpdateTileShape();
				OnPropertyChanged(null);
			}
		}
		/// <summary>
		/// Fixed ratios shared by the PreWidth and PreEdgeLength conversions.
		/// </summary>
		private static double RegularDodecagonLengthToEdge = Math.Tan(Math.PI/12);
		private static double RegularHexagonLengthtoWidth = Math.Cos(Math.PI/6);
		private static double RegularTriangleLengthtoWidth = Math.Tan(Math.PI/3)/2;

		/// <summary>
		/// 长度. 仅用于计算, 非用户输入
		/// </summary>
		public double Length
		{
			get { return PreLength.Value; }
		}
		/// <summary>
		/// 长度. 仅用于计算, 非用户输入
		/// </summary>
		[ProductProperty(ProductChangeAffect.Both)]
		public PrecisionDouble PreLength
		{
			get
			{
				// Irregular tiles report the outline's current bounding width rather than the
				// stored field.
				if (_polyType == TilePolyType.Irregular)
					return new PrecisionDouble(_shape.BoundingRect.Width, _length.Precision);
				return _length;
			}
			set
			{
				if (value.Value.AreGeoLessOrEqual(0) || _length == value)
					return;
				// Irregular outlines are scaled uniformly by new/old length, e.g. 300 to 600
				// scales by 2. A non-finite, non-positive or near-1 ratio leaves the outline as
				// is. UpdateTileShape then refreshes _width and _length from the bounding box.
				if (_polyType == TilePolyType.Irregular)
				{
					double oldLength = Length;
					double sl = value.Value/oldLength;
					if (GeoMath.IsFinite(sl) && !GeoMath.AreClose(sl, 1) && sl.AreGeoGreater(0))
					{
						var m = new Matrix2d();
						m.Scale(sl, sl, Matrix2dOrder.Matrix2dOrderAppend);
						_shape.Transform(m);
					}
				}
				_length = value;
				UpdateTileShape();
				OnPropertyChanged(null);
			}
		}
		#endregion

		#region 不规则形状
		/// <summary>
		/// 设置不规则形状
		/// </summary>
		/// <param name="poly"></param>
		public void SetIrregularShape(Polygon2dObj poly)
		{
			// Inputs with fewer than three lines are ignored. Otherwise the lines are cloned into
			// _shape and the type switches to Irregular. The bounding box then seeds _width and
			// _length before the outline is recentred.
			if (poly == null || poly.Lines.Count < 3)
				return;
			
			_polyType = TilePolyType.Irregular;
			List<Line2dObj> outLines = GeoApiLineSet.CloneAsLine2dArc2d<Line2dObj>(poly.Lines, false);
			_shape.CreateDirect(outLines);
			
			var r = _shape.BoundingRect;
			_width = new PrecisionDouble(r.Height);
			_length = new PrecisionDouble(r.Width);
			UpdateTileShape();
			OnTileShapeChanged();
			OnPropertyChanged(null);
		}
		#endregion

		#region 几何中心及对称中心
		/// <summary>
		/// 对称旋罩数
		/// </summary>
		public int SymRotationCount
		{
			get
			{
				switch (_polyType)
				{
					case TilePolyType.Rectangle:
						// A square has fourfold symmetry and any other rectangle only twofold;
						// Irregular returns 0.
						return (Length.AreGeoEqual(Width) ? 4 : 2);
					case TilePolyType.RegularTriangle:
						return 3;
					case TilePolyType.RegularHexagon:
						return 6;
					case TilePolyType.RegularDodecagon:
						return 12;
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// 对称旋罩中心
		/// </summary>
		public Point2d SymRotationCenter
		{
			get
			{
				if (_shape == null)
					return new Point2d();
				// For a triangle the bounding-box centre is not the rotation centre, so the area
				// centroid is used.
				if (_polyType == TilePolyType.RegularTriangle)
					return _shape.PolyInfo.Centroid;
				return _shape.BoundingRect.Center;
			}
		}

		/// <summary>
		/// 取得旋转角度值
		/// </summary>
		/// <param name="ind"></param>
		/// <returns></returns>
		public Angle GetSymRotationAngle(int ind)
		{
			// Valid indices run from 0 to SymRotationCount−1 in steps of 2π/count, so a hexagon
			// with ind 2 gives 2π/3. Out-of-range indices return Angle.Right, as does every index
			// when the count is 0.
			if (ind < 0 || !(ind < SymRotationCount))
				return Angle.Right;
			double v = Math.PI*2/SymRotationCount*ind;
			return new Angle(v);
		}
		#endregion


		public bool CanReplace(ITileProduct rhs)
		{
			// Plank and non-plank tiles never replace each other. Regular shapes must share a type
			// and match width and length within min(3.175, smaller/10), so widths 20 and 21 are
			// compared with tolerance 2. If either side is irregular, the outlines must be
			// congruent instead.
			if (rhs == null || (rhs is IPlankProduct) != (this is IPlankProduct))
				return false;
			if (PolyType != TilePolyType.Irregular && rhs.PolyType != TilePolyType.Irregular)
			{
				if (PolyType != rhs.PolyType)
					return false;
				if (!Width.AreGeoEqual(rhs.Width, Math.Min(3.175, Math.Min(Width, rhs.Width)/10)))
					return false;
				if (!Length.AreGeoEqual(rhs.Length, Math.Min(3.175, Math.Min(Length, rhs.Length)/10)))
					return false;
				return true;
			}
			return GeoApiPoly.AreCongruent(TilePolygon, rhs.TilePolygon, true);
		}

		#region 厚度

		/// <summary>
		/// 厚度
		/// </summary>
		[ProductProperty(ProductChangeAffect.Estimation)]
		public double Thickness
		{
			get { return _thickness.Value; }
		}
		/// <summary>
		/// 厚度
		/// </summary>
		public PrecisionDouble PreThickness
		{
			get { return _thickness; }
			set 
			{
				// Negative values, values above 304.8 and unchanged values are ignored; zero is
				// accepted.
				if (value.Value.AreGeoLess(0) || _thickness == value || value.Value.AreGeoGreater(304.8))
					return;
				_thickness = value;
				OnPropertyChanged("Thickness");
				OnPropertyChanged("PreThickness");
			}

		}
		#endregion

		#region TileShapeChanged event

		/// <summary>
		/// Tile大样改变事件
		/// </summary>
		public event EventHandler TileShapeChanged
		{
			add { _TileShapeChangedMgr.AddHandler(value); }
			remove { _TileShapeChangedMgr.RemoveHandler(value); }
		}
		/// <summary>
		/// 触发TileShapeChanged事件
		/// </summary>
		protected void OnTileShapeChanged()
		{
			// Raised from UpdateTileShape, SetIrregularShape and CopyDataFrom.
			_TileShapeChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}
		#endregion

		#region TileShapeChangedInModel event
		public event EventHandler<TileShapeChangedEventArgs> TileShapeChangedInModel
		{
			add { TileShapeChangedInModelMgr.AddHandler(value); }
			remove { TileShapeChangedInModelMgr.RemoveHandler(value); }
		}
		/// <summary>
		/// 触发TileShapeChangedInModel事件
		/// </summary>
		protected void OnTileShapeChangedInModel(Polygon2d oldShape, Polygon2d newShape)
		{
			// The event arguments are built only when a handler is registered.
			if (!TileShapeChangedInModelMgr.IsEmpty)
				TileShapeChangedInModelMgr.DeliverEvent(this, new TileShapeChangedEventArgs(oldShape, newShape));
		}
		#endregion

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// Base data is read before tile data, matching the order in ToXml.
			base.FromXml(xmlEle, cnt);
			FromXmlTile(xmlEle, cnt);
		}

		protected virtual void FromXmlTile(XmlElement xmlEle, IXmlContext cnt)
		{
			// Missing attributes fall back to defaults: calc method to 0, waste and thickness to
			// their current values, and type to Rectangle.
			_calcMethod = (TileCalcMethod)xmlEle.GetInt32Attribute("calcMethod", 0);
			_minCalcWaste = xmlEle.GetPrecisionDoubleAttribute("minCalcWaste", _minCalcWaste);

			_polyType = (TilePolyType) xmlEle.GetInt32Attribute("polyType", (int) TilePolyType.Rectangle);

            PrecisionDouble? pen1 = xmlEle.GetAttributeAsPrecisionDouble("length1");
            PrecisionDouble? pen2 = xmlEle.GetAttributeAsPrecisionDouble("length2");
            // Older documents store the pair length1/length2. Both must be present, and
            // SetOldLength maps them by the shape type read just above.
            if (pen1 != null && pen2 != null)
            {
                // compatibility 
                SetOldLength(pen1.Value, pen2.Value);
            }
            else
            {
                // These setters rebuild the shape from the current outline; PreWidth is ignored
                // unless the loaded type is Rectangle.
                PreWidth = xmlEle.GetPrecisionDoubleAttribute("width", PreWidth);
                PreLength = xmlEle.GetPrecisionDoubleAttribute("length", PreLength);
            }
			
			_thickness = xmlEle.GetPrecisionDoubleAttribute("thick", _thickness);

			// The stored outline replaces whatever the setters built. If this yields null,
			// UpdateTileShape starts from a new empty polygon, and for regular types it
			// regenerates the outline from the loaded length.
			_shape = xmlEle.FromChildElementPolygon2d(cnt, "shape");
			UpdateTileShape();
		}

	    private void SetOldLength(PrecisionDouble len1, PrecisionDouble len2)
	    {
            // Regular shapes take len1 as the edge length; other types take len1 as length and
            // len2 as width.
            switch (_polyType)
            {
                case TilePolyType.RegularTriangle:
                case TilePolyType.RegularHexagon:
                case TilePolyType.RegularDodecagon:
                    PreEdgeLength = len1;
                    break;
                default:
                    PreWidth = len2;
                    PreLength = len1;
                    break;
            }
        }

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			xmlEle.SetAttribute("calcMethod", (int)_calcMethod);
			xmlEle.SetAttribute("minCalcWaste", _minCalcWaste);
			xmlEle.SetAttribute("polyType", (int)_polyType);

			// Derived values are written, so a regular tile's width attribute is computed from its
			// length and an irregular one's from its outline.
			xmlEle.SetAttribute("width", PreWidth);
			xmlEle.SetAttribute("length", PreLength);
			xmlEle.SetAttribute("thick", PreThickness);

			xmlEle.ToChildElement(cnt, "shape", (Polygon2dObj)_shape);
		}
	}
}
