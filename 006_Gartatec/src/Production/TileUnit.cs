/*
 * Keeps one placed tile inside a tile pattern: the tile product it uses, a placement matrix from
 * tile-local to pattern coordinates, an optional modified outline kept in local coordinates, and a
 * grouted outline kept in pattern coordinates. Every move (rotate, offset, transform, scale)
 * updates the matrix and the grouted outline together, clears the cached bounding rectangle and
 * asks the parent pattern to invalidate. TileUnitList owns the units of a pattern and sets each
 * unit's Parent as it is added or removed. Setting Parent invalidates both the old and the new
 * pattern, and a unit must be detached before it can join another list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.ComponentModel;

namespace Gartatec.Production
{
	[Xmlable("TileUnit", IsUnique = false, OnlyRefByOwner = true)]
	public class TileUnit : ITileUnit, IXmlable, INotifyPropertyChanged
	{
		/// <summary>
		/// Owning pattern; set only through Parent, which TileUnitList drives.
		/// </summary>
		TilePattern	_parent;
		ITileProduct _tile;

		/// <summary>
		/// Cut or edited outline in tile-local coordinates; null means the unit still uses the
		/// product's full polygon.
		/// </summary>
		Polygon2d _modifiedUnitPolygon;
		/// <summary>
		/// Outline in pattern coordinates. Unlike _modifiedUnitPolygon, it is moved directly by
		/// every transform call rather than through the matrix.
		/// </summary>
		Polygon2dObj _groutedPoly;

		/// <summary>
		/// Cached bounds of TileUnitPolygon. Any change to the matrix, tile or modified outline
		/// sets it back to null so the next read recomputes it.
		/// </summary>
		Rect2d? _tileUnitRect;

		bool _isInsert = false;
		bool _isCutted = false;

		Matrix2d _matrix = new Matrix2d();

		bool	_rotated = false; // for restore tile product after replace

		Polygon2d	_initTileShape = null;
		Polygon2d	_curTileShape = null;
		bool		_tileShapeModifedInModel = false;

		protected TileUnit()
		{
		}

		public TileUnit(ITileProduct tile)
		{
			SetTile(tile);
			// The matrix is still identity here, so the product polygon is already in pattern
			// coordinates.
			_groutedPoly = new Polygon2d(_tile.TilePolygon, false);
		}


		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#region ITileUnit Members
		public ITilePattern Parent
		{
			get
			{
				return _parent;
			}
			internal set
			{
				if (_parent == value)
					return;

				// Both the old and the new pattern are invalidated, because the unit leaves one
				// layout and joins the other.
				ITilePattern old = _parent;
				_parent = (TilePattern)value;

				if (old != null)
					((TilePattern)old).InvalidatePattern(TPInvalidateFlag.All);
				if (_parent != null)
					_parent.InvalidatePattern(TPInvalidateFlag.All);

				OnPropertyChanged("Parent");
			}
		}

		public ITileProduct Tile
		{
			get
			{
				return _tile;
			}
			internal set
			{
				SetTile(value);
				_tileUnitRect = null;
				OnPropertyChanged("Tile");
				if (_parent != null)
					_parent.InvalidatePattern(TPInvalidateFlag.All);
			}
		}
		/// <summary>
		/// Moves the shape-change subscription from the old product to the new one. Removing before
		/// adding keeps the handler from being attached twice when a product comes back.
		/// </summary>
		private void SetTile(ITileProduct value)
		{
			if (_tile == value)
				return;

			if (_tile != null)
			{
                _tile.TileShapeChangedInModel -= new EventHandler<TileShapeChangedEventArgs>(_tile_TileShapeChangedInModel);
			}

			_tile = value;

			if (_tile != null)
			{
                _tile.TileShapeChangedInModel -= new EventHandler<TileShapeChangedEventArgs>(_tile_TileShapeChangedInModel);
                _tile.TileShapeChangedInModel += new EventHandler<TileShapeChangedEventArgs>(_tile_TileShapeChangedInModel);
			}
		}

		/// <summary>
		/// Keeps the first old shape seen as the baseline. The flag then shows whether the latest
		/// shape still differs from it, so changing a shape and changing it back clears the flag.
		/// </summary>
		void _tile_TileShapeChangedInModel(object sender, TileShapeChangedEventArgs e)
		{
			if (_initTileShape == null)
				_initTileShape = e.OldShape;
			_curTileShape = e.NewShape;

			_tileShapeModifedInModel = !GeoApiPoly.AreCongruent(_initTileShape, _curTileShape, true);
		}

		internal bool IsTileShapeModifiedInModel
		{
			get
			{
				return _tileShapeModifedInModel;
			}
			set
			{
				_tileShapeModifedInModel = value;
			}
		}

		public bool IsInsert
		{
			get
			{
				return _isInsert;
			}
			set
			{
				if (_isInsert == value)
					return;
				_isInsert = value;

				if (_parent != null)
					_parent.InvalidatePattern(TPInvalidateFlag.Pattern);

				OnPropertyChanged("IsInsert");
			}
		}

		public Matrix2dData TileMatrix
		{
			get
			{
				return _matrix.MatrixData;
			}
		}
		internal Matrix2d InnerTileMatrix
		{
			get
			{
				return _matrix;
			}
		}

		/// <summary>
		/// Direction that local "up" points after placement, for example after the unit has been
		/// rotated within the pattern.
		/// </summary>
		public Angle UpDir
		{
			get
			{
				Vector2d v = Vector2d.NormalUp;
				_matrix.Transform(ref v);

				return v.Angle;
			}
		}

		/// <summary>
		/// ModifiedUnitPolygon returns a clone, so transforming it here leaves the stored local
		/// outline untouched.
		/// </summary>
		public Polygon2d TileUnitPolygon
		{
			get
			{
				Polygon2d poly = ModifiedUnitPolygon;
				if (poly == null)
					poly = _tile.TilePolygon;

				poly.Transform(_matrix);

				return poly;
			}
		}

		public Rect2d TileUnitRect
		{
			get
			{
				if (_tileUnitRect == null)
					_tileUnitRect = TileUnitPolygon.BoundingRect;

				return (Rect2d)_tileUnitRect;
			}
		}

		public bool IsModified
		{
			get
			{
				return _modifiedUnitPolygon != null;
			}
		}
		public Polygon2d ModifiedUnitPolygon
		{
			get
			{
				return _modifiedUnitPolygon == null ? null : GeoApiPoly.ClonePolygon(_modifiedUnitPolygon, false);
			}
			set
			{
				_modifiedUnitPolygon = value;
				_tileUnitRect = null;
			}
		}

		public Polygon2dObj GroutedPolygon
		{
			get
			{
				return GeoApiPoly.ClonePolygon(_groutedPoly, false);
			}
			internal set
			{
				_groutedPoly = value;
			}
		}

		/// <summary>
		/// Rebuilds the grouted outline from the product polygon under the current matrix and drops
		/// every cut or edit, including the rotation flag used by ReplaceTileProduct.
		/// </summary>
		public void ResetAllPolygons()
		{
			_groutedPoly = new Polygon2d(_tile.TilePolygon, false);
			_groutedPoly.Transform(_matrix);

			_modifiedUnitPolygon = null;
			_tileUnitRect = null;
			_rotated = false;

			_isCutted = false;
		}

		/// <summary>
		/// Accepts an outline in pattern coordinates. It keeps that outline as the grouted polygon
		/// and maps a copy back into local coordinates with the inverted matrix. For example, with
		/// a matrix that only translates by (100, 0), an outline spanning x 100..200 is stored
		/// locally as 0..100. It returns false for an empty outline, a signed area below 1.0, a
		/// unit that is already grouted, or a matrix that cannot be inverted.
		/// </summary>
		public bool SetAllPolygons(Polygon2dObj poly, bool isCutting)
		{
			if (poly == null || poly.Lines.Count == 0
				|| poly.SignedArea < 1.0)
				return false;

			if (IsGrouted)
			{
				return false;
			}

			Matrix2d mtInv = new Matrix2d(_matrix);
			if (!mtInv.Invert())
				return false;

			_groutedPoly = GeoApiPoly.ClonePolygonOrRegion(poly, false);
			_tileUnitRect = null;

			_modifiedUnitPolygon = GeoApiPoly.ClonePolygon(poly, false);
			_modifiedUnitPolygon.Transform(mtInv);

			if (isCutting)
				_isCutted = true;

			if (_parent != null)
				_parent.InvalidatePattern( TPInvalidateFlag.Pattern );

			return true;
		}
		public bool IsCutted
		{
			get
			{
				return _isCutted;
			}
			set
			{
				_isCutted = value;
			}
		}

		/// <summary>
		/// Treated as grouted when the grouted outline's bounds are wider or taller than the unit's
		/// own bounds.
		/// </summary>
		bool IsGrouted
		{
			get
			{
				Rect2d rcGrouted = _groutedPoly.BoundingRect;
				Rect2d rcTile = TileUnitRect;

				return GeoMath.AreGeoGreater(rcGrouted.Width, rcTile.Width) 
					|| GeoMath.AreGeoGreater(rcGrouted.Height, rcTile.Height);
			}
		}

		/// <summary>
		/// The matrix and the grouted outline get the same rotation, so both stay in step.
		/// </summary>
		public void Rotate(Angle angle)
		{
			if (!angle.IsValid || angle == Angle.Right) return;

			_matrix.Rotate(angle, Matrix2dOrder.Matrix2dOrderAppend);
			_tileUnitRect = null;

			_groutedPoly.Rotate(angle);

			if (_parent != null)
				_parent.InvalidatePattern(TPInvalidateFlag.Pattern);
		}

		public void RotateAt(Point2d center, Angle angle)
		{
			if (!angle.IsValid || angle == Angle.Right) return;

			_matrix.RotateAt(center, angle, Matrix2dOrder.Matrix2dOrderAppend);
			_tileUnitRect = null;

			_groutedPoly.RotateAt(center, angle);

			if (_parent != null)
				_parent.InvalidatePattern(TPInvalidateFlag.Pattern);
		}
		public void Offset(Vector2d v)
		{
			if (GeoMath.IsZero(v.I) && GeoMath.IsZero(v.J))
				return;

			_matrix.Translate(v.I, v.J, Matrix2dOrder.Matrix2dOrderAppend);
			_tileUnitRect = null;

			_groutedPoly.Offset(v);

			if (_parent != null)
				_parent.InvalidatePattern(TPInvalidateFlag.Pattern);
		}
		public void Transform(Matrix2d mt)
		{
			// Appended, so mt applies after the current placement, which matches transforming the
			// grouted outline in pattern coordinates.
			_matrix.Multiply(mt, Matrix2dOrder.Matrix2dOrderAppend);
			_tileUnitRect = null;

			_groutedPoly.Transform(mt);

			if (_parent != null)
				_parent.InvalidatePattern(TPInvalidateFlag.Pattern);
		}

		/// <summary>
		/// Swaps in a copy of the product resized by scale. dictScale makes every unit that shares
		/// a product share one scaled copy, and the unit's geometry is rescaled to match.
		/// </summary>
		internal void ScaleTileProduct(double scale, Dictionary<ITileProduct, ITileProduct> dictScale)
		{
			Matrix2d mtScale = new Matrix2d();
			mtScale.Scale(scale, scale, Matrix2dOrder.Matrix2dOrderAppend);

			ITileProduct tnew;
			if (!dictScale.TryGetValue(_tile, out tnew))
			{
				tnew = GetScaleTileProduct(_tile, scale);
				dictScale[_tile] = tnew;
			}

			SetTile(tnew);
			OnPropertyChanged("Tile");

			if (_modifiedUnitPolygon != null)
				_modifiedUnitPolygon.Transform(mtScale);

			// Taken in append order, these steps give _matrix the product M·(S·M)⁻¹·M·S, which is
			// S⁻¹·M·S. A point in the scaled tile is first unscaled, then placed as before, then
			// scaled, so the placed tile lands where scaling the whole layout would put it.
			Matrix2d mat = new Matrix2d(mtScale);
			mat.Multiply(_matrix, Matrix2dOrder.Matrix2dOrderAppend);
			mat.Invert();
			mat.Multiply(_matrix, Matrix2dOrder.Matrix2dOrderAppend);
			mat.Multiply(mtScale, Matrix2dOrder.Matrix2dOrderAppend);
			_matrix.Multiply(mat, Matrix2dOrder.Matrix2dOrderAppend);
			_tileUnitRect = null;

			_groutedPoly.Transform(mtScale);

			if (_parent != null)
				_parent.InvalidatePattern(TPInvalidateFlag.All);
		}

		/// <summary>
		/// Returns true when the unit ends up holding the given product.
		/// </summary>
		public bool ReplaceTileProduct(ITileProduct tile)
		{
			if (tile == null)
				return false;
			else if (_tile == tile)
				return true;

			// Random-plank patterns accept any product and start over from its plain polygon, with
			// no shape check.
			if (Parent != null && ((TilePattern)Parent).IsRandomPlank)
			{
				SetTile(tile);
				ResetAllPolygons();
			}
			else
			{
				bool rotated = false;

				if (!GeoApiPoly.AreCongruent(_tile.TilePolygon, tile.TilePolygon, true))
				{
					// A product with a different shape is accepted only when both are rectangles
					// whose width and length are swapped. For example, a 300 by 600 tile can
					// replace a 600 by 300 tile by turning it.
					if (_tile.PolyType != tile.PolyType || _tile.PolyType != TilePolyType.Rectangle)
						return false;

					if (!GeoMath.AreGeoEqual(_tile.Width, tile.Length)
						|| !GeoMath.AreGeoEqual(_tile.Length, tile.Width))
						return false;

					rotated = true;
				}

				SetTile(tile);

				if (rotated)
				{
					// Up and Down alternate through _rotated, so replacing a tile and then
					// replacing it back turns it one way and then back again. The rotation is
					// prepended to act in local coordinates, ahead of the placement.
					Angle angle = _rotated ? Angle.Down : Angle.Up;
					if (_modifiedUnitPolygon != null)
						_modifiedUnitPolygon.Rotate(angle);
					_matrix.Rotate(angle, Matrix2dOrder.Matrix2dOrderPrepend);
					_tileUnitRect = null;

					_rotated = !_rotated;
				}
			}

			OnPropertyChanged("Tile");
			if (_parent != null)
				_parent.InvalidatePattern(TPInvalidateFlag.TileProducts);

			return true;
		}

		private static ITileProduct GetScaleTileProduct(ITileProduct tile, double scale)
		{
			if (tile == null)
				return null;

			// Only the preset width and length are scaled. The rest of the clone stays as in the
			// source product.
			ITileProduct tileNew = tile.Clone() as ITileProduct;

			tileNew.PreWidth = new Measurement.PrecisionDouble(tileNew.PreWidth.Value * scale, tileNew.PreWidth.Precision);
			tileNew.PreLength = new Measurement.PrecisionDouble(tileNew.PreLength.Value * scale, tileNew.PreLength.Precision);

			// reset FepID which must be unique.
			tileNew.FepID = string.Empty;

			return tileNew;
		}
		#endregion

		#region Xmlable Members

		/// <summary>
		/// Fields are set directly, so loading raises no property events and does not invalidate
		/// any pattern.
		/// </summary>
		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetTile(XmlToolkit.FromChildElement(xmlEle, cnt, "tile") as ITileProduct);
			_isInsert = XmlToolkit.GetBoolAttribute(xmlEle, "isInsert", false);
			_modifiedUnitPolygon = XmlProdToolkit.FromChildElementPolygon2d(xmlEle, cnt, "modifiedUnitPolygon");
			_isCutted = XmlToolkit.GetBoolAttribute(xmlEle, "isCutted", false);
			_matrix = Matrix2d.FromString(xmlEle.GetAttribute("matrix"));
			_tileUnitRect = null;
			_rotated = XmlToolkit.GetBoolAttribute(xmlEle, "rotated", false);
			_groutedPoly = XmlProdToolkit.FromChildElementPolyOrRng(xmlEle, cnt, "groutedPoly");
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "tile", _tile);
			XmlToolkit.SetAttribute(xmlEle, "isInsert", _isInsert, false);
			XmlProdToolkit.ToChildElement(xmlEle, cnt, "modifiedUnitPolygon", _modifiedUnitPolygon);
			XmlToolkit.SetAttribute(xmlEle, "isCutted", _isCutted);
			XmlToolkit.SetAttribute(xmlEle, "matrix", _matrix.ToString());
			XmlToolkit.SetAttribute(xmlEle, "rotated", _rotated, false);
			XmlProdToolkit.ToChildElementPolyOrRgn(xmlEle, cnt, "groutedPoly", _groutedPoly);
		}
		#endregion

	}


	/// <summary>
	/// Keeps the Parent of each unit equal to the list's pattern while the unit is in the list, and
	/// null once it leaves. Because of this, a unit can be in only one pattern's list at a time.
	/// </summary>
	class TileUnitList: IList<TileUnit>
	{
		ITilePattern _parent;
		List<TileUnit> _list = new List<TileUnit>();

		public TileUnitList(ITilePattern parent)
		{
			_parent = parent;
		}

		public ITilePattern Parent
		{
			get
			{
				return _parent;
			}
		}

		#region IList<TileUnit> Members

		public TileUnit this[int index]
		{
			get
			{
				return _list[index];
			}
			set
			{
				// This check runs before the old item is read. Storing a unit that is already in
				// this list throws, because that unit already has a parent.
				VerifyToAdd(value);

				TileUnit old = _list[index];
				_list[index] = value;

				if (old != null)
					old.Parent = null;

				value.Parent = Parent;
			}
		}

		public int IndexOf(TileUnit item)
		{
			return _list.IndexOf(item);
		}

		public void Insert(int index, TileUnit item)
		{
			VerifyToAdd(item);

			_list.Insert(index, item);
			item.Parent = Parent;
		}

		public void RemoveAt(int index)
		{
			VerifyToRemove(_list[index]);

			TileUnit old = _list[index];
			_list.RemoveAt(index);

			if (old != null)
				old.Parent = null;
		}

		#endregion

		#region ICollection<TileUnit> Members

		public int Count
		{
			get
			{
				return _list.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public void Add(TileUnit item)
		{
			VerifyToAdd(item);

			_list.Add(item);
			item.Parent = Parent;
		}

		public void Clear()
		{
			// Copies the items first so their parents can be reset after the list is empty. Each
			// reset invalidates the pattern.
			List<TileUnit> oldItems = new List<TileUnit>(_list);
			_list.Clear();
			SetItemsParent(oldItems, null);
		}

		public bool Contains(TileUnit item)
		{
			return _list.Contains(item);
		}

		public void CopyTo(TileUnit[] array, int arrayIndex)
		{
			_list.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Unlike RemoveAt, this does not check that the item belongs to this list's parent.
		/// </summary>
		public bool Remove(TileUnit item)
		{
			bool removed = _list.Remove(item);

			if (removed && item != null)
				item.Parent = null;

			return removed;
		}

		#endregion

		#region IEnumerable<TileUnit> Members

		public IEnumerator<TileUnit> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Null passes this check. Any unit that still has a parent must be removed from its old
		/// list first.
		/// </summary>
		private void VerifyToAdd(TileUnit newItem)
		{
			if (newItem == null || newItem.Parent == null)
				return;

			throw new ProductException("TileUnit can not be added to TileUnitList before being removed.");
		}

		private void VerifyToRemove(TileUnit item)
		{
			if (item != null && item.Parent != Parent)
				throw new ProductException("TileUnit is not a child of list's parent.");
		}

		private void SetItemsParent(IList<TileUnit> items, ITilePattern parent)
		{
			for (int i = 0; i < items.Count; ++i)
			{
				TileUnit u = items[i];
				if (u != null)
					u.Parent = parent;
			}
		}
	}
}
