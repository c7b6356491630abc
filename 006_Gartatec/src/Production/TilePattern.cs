/*
 * Models a repeating tile pattern as tile units laid on a lattice spanned by two vectors. It also
 * maps "original" tiles to lists of substitute "randomizer" tiles with percentages. Derived data
 * is rebuilt lazily by Update and the caches it feeds: the sorted list of distinct tile products,
 * the merged pattern polygon, the validity flag, the space matrix and the primary positions.
 * Mutators reset those caches by setting them to null or clearing them, then raise
 * TilePatternChanged and a property change. Changing the grout width rescales the units, the
 * pattern polygon and the vectors together so the lattice stays consistent. XML reading and
 * writing round-trip all of this state, including the cached validity when it is known.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Linq;
using System.Diagnostics;

using Gartatec;
using Gartatec.Measurement;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Xmlable;

namespace Gartatec.Production
{
	[Xmlable(XmlTag = "TilePattern", IsUnique = true)]
	class TilePattern : AreaProduct, ITilePattern
	{
		/// <summary>
		/// The unit list is given this pattern as owner, and the three wrappers are created once
		/// here over _tileUnits and _tileProducts. The tile-product wrapper is built with a true
		/// flag and kept as the read-only view.
		/// </summary>
		public TilePattern()
		{
			_typeExt = ProductDatabase.GetSystemTypeExt( ProductType.TilePattern );
			_unit    = ProductUnit.SquareMeter;

			_tileUnits = new TileUnitList( this );
			_itileUnits = new ListConverter<ITileUnit, TileUnit>( _tileUnits );
			_readOnlyTileProds = new ListConverter<ITileProduct, ITileProduct>( _tileProducts, true );
			_readOnlyChildProds = new ListConverter<IProduct, ITileProduct>( _tileProducts );
		}
		/// <summary>
		/// The copy is made through CopyDataFrom, so a clone gets exactly the state that the XML
		/// formatter copies.
		/// </summary>
		public override IProduct Clone()
		{
			TilePattern prod = new TilePattern();
			prod.CopyDataFrom( this );
			return prod;
		}
		/// <summary>
		/// Data is copied through the XML formatter whatever the comparison type or model flag.
		/// DrawObj is then dropped so drawing is rebuilt, and a change with no property name is
		/// raised.
		/// </summary>
		public override void CopyDataFrom( IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false )
		{
			if( rhsI == null || this == rhsI ) return;

			XmlableFactory.CreateXmlFormatter().CopyData( this, rhsI );

			DrawObj = null;
			OnPropertyChanged( null );
		}
		/// <summary>
		/// If the base already reports an estimation effect, that result is final. A
		/// non-TilePattern replacement counts as Both. A different randomizer setup adds Estimation
		/// to the base result.
		/// </summary>
		public override ProductChangeAffect GetAffect( IProduct newValue )
		{
			ProductChangeAffect aff = base.GetAffect( newValue );
			if( (aff & ProductChangeAffect.Estimation) != 0 ) return aff;

			TilePattern tp = newValue as TilePattern;
			if( tp == null ) return ProductChangeAffect.Both;

			if( !AreRandomizerSame( _dictRandomizer, tp._dictRandomizer ) ) return aff | ProductChangeAffect.Estimation;

			return aff;
		}

		/// <summary>
		/// Units are compared position by position, so the same units in another order count as
		/// different. Grout width uses geometric tolerance, and unit polygons must be both null or
		/// congruent.
		/// </summary>
		static bool AreTilePatternSame( TilePattern lhs, TilePattern rhs )
		{
			if( lhs == rhs ) return true;

			if( lhs._vector1 != rhs._vector1 || lhs._vector2 != rhs._vector2 ) return false;
			if( lhs._tileUnits.Count != rhs._tileUnits.Count ) return false;
			if( !GeoMath.AreGeoEqual( lhs._groutWidth, rhs._groutWidth ) ) return false;
			if( !GeoApiPoly.AreCongruent( lhs._patternPoly, rhs._patternPoly, false ) ) return false;

			for( int i = 0; i < lhs._tileUnits.Count; ++i )
			{
				TileUnit ulhs = lhs._tileUnits[ i ];
				TileUnit urhs = rhs._tileUnits[ i ];

				if( ulhs.Tile.FepID != urhs.Tile.FepID ) return false;
				if( ulhs.Tile.GetAffect( urhs.Tile ) != ProductChangeAffect.None ) return false;
				Polygon2d lrgn = ulhs.ModifiedUnitPolygon, rrgn = urhs.ModifiedUnitPolygon;
				if( (lrgn == null) != (rrgn == null) ) return false;
				if( lrgn != null && !GeoApiPoly.AreCongruent( lrgn, rrgn, false ) ) return false;
			}

			return true;
		}
		/// <summary>
		/// Both dictionaries are copied into lists sorted by key FepID, so enumeration order does
		/// not matter. Each key's randomizer list is then compared in stored order, with
		/// percentages checked by IsExactlyEqual.
		/// </summary>
		static bool AreRandomizerSame( Dictionary<ITileProduct,List<TileRandomizer>> ld, Dictionary<ITileProduct, List<TileRandomizer>> rd )
		{
			if( ld.Count != rd.Count ) return false;
			if( ld.Count == 0 ) return true;

			List<KeyValuePair<ITileProduct, List<TileRandomizer>>> lst1 = new List<KeyValuePair<ITileProduct, List<TileRandomizer>>>( ld );
			List<KeyValuePair<ITileProduct, List<TileRandomizer>>> lst2 = new List<KeyValuePair<ITileProduct, List<TileRandomizer>>>( rd );
			lst1.Sort( ( l, r ) => ProductFepIDCmper.Compare( l.Key, r.Key ) );
			lst2.Sort( ( l, r ) => ProductFepIDCmper.Compare( l.Key, r.Key ) );

			for( int i = 0; i < lst1.Count; ++i )
			{
				KeyValuePair<ITileProduct, List<TileRandomizer>> kvpl = lst1[ i ];
				KeyValuePair<ITileProduct, List<TileRandomizer>> kvpr = lst2[ i ];
				if( kvpl.Key.FepID != kvpr.Key.FepID ) return false;

				if( kvpl.Value.Count != kvpr.Value.Count ) return false;
				for( int j = 0; j < kvpl.Value.Count; ++j )
				{
					TileRandomizer rl = kvpl.Value[ j ], rr = kvpr.Value[ j ];
					if( rl.Tile.FepID != rr.Tile.FepID ) return false;
					if( !rl.Percent.IsExactlyEqual( rr.Percent ) ) return false;
				}
			}
			return true;
		}
		public bool IsTemplate
		{
			get{return _isTemplate;}
			set{_isTemplate = value;}
		}
		public bool IsSysTemplate
		{
			get{return _isSysTemplate;}
			set{_isSysTemplate = value;}
		}
		public bool IsAvailable
		{
			get { return _isAvailable; }
			set
			{
				if( _isAvailable == value ) return;
				_isAvailable = value;
				OnPropertyChanged( "IsAvailable" );
			}
		}
		public string Matcher
		{
			get { return _matcher; }
			set { _matcher = value; }
		}
		
		/// <summary>
		/// An empty pattern is not a plank. Reading TileProducts runs Update first, so randomizer
		/// tiles are included in the check.
		/// </summary>
		public bool IsPlank 
		{
			get
			{
				if( TileProducts.Count == 0 ) return false;

				foreach( ITileProduct tp in TileProducts )
				{
					if( !(tp is IPlankProduct) ) return false;
				}
				return true;
			}
		}
		/// <summary>
		/// A plank pattern that fails the lattice test can still be used as a random plank layout
		/// (see IsAssignable).
		/// </summary>
		public bool IsRandomPlank 
		{
			get { return IsPlank && !IsValid; }
		}
		public IList<ITileUnit> TileUnits
		{
			get{return _itileUnits;}
		}
		
		/// <summary>
		/// Out-of-range indexes return null instead of throwing.
		/// </summary>
		public ITileUnit GetTileUnit( int index )
		{
			if( index < 0 || index >= _itileUnits.Count ) return null;
			return _itileUnits[ index ];
		}

		/// <summary>
		/// Update runs first so the polygon reflects current units. The caller gets the result of
		/// ClonePolygon, not the cached object.
		/// </summary>
		public Polygon2d PatternPolygon
		{
			get
			{
				Update();
				return InnerPatternPoly == null ? null : GeoApiPoly.ClonePolygon( InnerPatternPoly, false );
			}
		}
		/// <summary>
		/// Only a non-congruent replacement drops the derived positions and matrix. _isValid is
		/// left untouched here and is managed by the callers.
		/// </summary>
		Polygon2dObj InnerPatternPoly
		{
			get { return _patternPoly; }
			set
			{
				if( !GeoApiPoly.AreCongruent( _patternPoly, value,true ) )
				{
					_primaryCoverPoses = null;
					_primaryTilePoses = null;
					_matrixUnitToPatternSpace = null;
				}

				_patternPoly = value;
			}
		}

		/// <summary>
		/// Two independent staleness markers drive this method. An empty _tileProducts means the
		/// product list must be rebuilt, and a null _isValid means the polygon and validity must be
		/// recomputed. With zero units the list stays empty, so UpdateTileProducts runs on every
		/// call.
		/// </summary>
		private void Update()
		{
			if(_tileProducts.Count == 0) UpdateTileProducts();
			if( !_isValid.HasValue )
			{
				UpdatePatternPolygon();
				UpdateIsValid();
			}
		}
		/// <summary>
		/// The grouted unit polygons are merged into one outline. The result is null when there are
		/// no units, when any unit's tile shape was modified in the model, or when the merge does
		/// not give exactly one polygon, for example units that do not touch.
		/// </summary>
		private void UpdatePatternPolygon()
		{
			if( _tileUnits.Count == 0 )
			{
				InnerPatternPoly = null;
				return;
			}

			List<Poly2dInfo> unitPolys = new List<Poly2dInfo>();
			for( int i=0; i<_tileUnits.Count; ++i )
			{
				TileUnit  tu = _tileUnits[ i ];
				if( tu.IsTileShapeModifiedInModel )
				{
					InnerPatternPoly = null;
					return;
				}
				unitPolys.Add( tu.GroutedPolygon.PolyInfo );
			}

			Poly2dInfo mergedPoly = GeoApiPoly.MergePoly2dInfos( unitPolys, false, false, true );
			List<Polygon2dObj> outs = new List<Polygon2dObj>();
			mergedPoly.GetSourcePolygon2dObjs( outs );
			if( outs.Count != 1 )
			{
				InnerPatternPoly = null;
				return;
			}

			InnerPatternPoly = GeoApiPoly.ClonePolygonOrRegion( outs[ 0 ], false );
		}
		/// <summary>
		/// Locks _tileProducts while rebuilding it from the unit tiles, sorted by FepID and
		/// distinct by reference. The dictionary is used only as a set. Randomizer entries whose
		/// key is no longer a unit tile are then dropped, and the remaining randomizer tiles are
		/// added to the same sorted list.
		/// </summary>
		private void UpdateTileProducts()
		{
			lock( _tileProducts )
			{
				_tileProducts.Clear();
				if( _tileUnits.Count == 0 )
				{
					_dictRandomizer.Clear();
					return;
				}

				Dictionary<ITileProduct, object> dicts = new Dictionary<ITileProduct, object>();
				for( int i = 0; i < _tileUnits.Count; ++i )
				{
					ITileProduct tp = _tileUnits[ i ].Tile;
					if( dicts.ContainsKey( tp ) ) continue;

					// BinarySearch returns the complement of the insertion index when nothing
					// matches. For example, inserting B into [A, C] gives ~1 = -2, and ~(-2) = 1
					// keeps the order. A different object with an equal FepID gives pos >= 0, and
					// both objects are kept.
					int pos = _tileProducts.BinarySearch( tp, ProductBase.TileProductFepIDCmper );
					if( pos < 0 ) pos = ~pos;
					_tileProducts.Insert( pos, tp );
					dicts[ tp] = null;
				}

				// Iterates a snapshot of the keys because removing from a Dictionary while
				// enumerating it throws.
				foreach( ITileProduct orgp in new List<ITileProduct>( _dictRandomizer.Keys ) )
				{
					if( !_tileProducts.Contains( orgp ) ) _dictRandomizer.Remove( orgp );
				}
				foreach( KeyValuePair<ITileProduct, List<TileRandomizer>> kvp in _dictRandomizer )
				{
					if( kvp.Value == null ) continue;

					foreach( TileRandomizer rd in kvp.Value )
					{
						if( dicts.ContainsKey( rd.Tile ) ) continue;
						int pos = _tileProducts.BinarySearch( rd.Tile, ProductBase.TileProductFepIDCmper );
						if( pos < 0 ) pos = ~pos;
						_tileProducts.Insert( pos, rd.Tile );
						dicts[ rd.Tile ] = null;
					}
				}
			}
		}
		/// <summary>
		/// A pattern is invalid without a single merged polygon, or when its units mix inserted and
		/// cut tiles. Otherwise validity is the lattice test of the polygon against the two
		/// vectors.
		/// </summary>
		private void UpdateIsValid()
		{
			if( InnerPatternPoly == null )
			{
				_isValid = false;
				return;
			}
			
			bool hasIsInsert = false, hasCutted = false;
			foreach( ITileUnit tu in TileUnits ) 
			{
				hasIsInsert = hasIsInsert || tu.IsInsert;
				hasCutted = hasCutted || tu.IsCutted;
			}
			if( hasIsInsert && hasCutted ) 
			{
				_isValid = false;
				return;
			}
			_isValid = GeoApiTiling.IsValidTiling( InnerPatternPoly, _vector1, _vector2 );
		}

		/// <summary>
		/// The Pattern flag nulls _isValid, so the next Update recomputes the polygon and validity.
		/// The TileProducts flag empties the list, so the next Update rebuilds it. Both events fire
		/// whatever flags are passed.
		/// </summary>
		internal void InvalidatePattern( TPInvalidateFlag flag )
		{
			if( (flag & TPInvalidateFlag.Pattern) != 0 )
			{
				InnerPatternPoly = null;
				_isValid = null;
				_primaryCoverPoses = null;
				_primaryTilePoses = null;
			}
			if( (flag & TPInvalidateFlag.TileProducts) != 0 )
			{
				_tileProducts.Clear();
			}

			OnTilePatternChanged();
			OnPropertyChanged( null );
		}

		public event EventHandler TilePatternChanged
		{
			add { _TilePatternChangedMgr.AddHandler( value ); }
			remove { _TilePatternChangedMgr.RemoveHandler( value ); }
		}
		protected void OnTilePatternChanged()
		{
			_TilePatternChangedMgr.DeliverEvent( this, EventArgs.Empty );
		}

		/// <summary>
		/// Equal vectors are a no-op. Otherwise validity, positions and the matrix depend on the
		/// lattice and are reset, but the pattern polygon is kept because it does not depend on the
		/// vectors.
		/// </summary>
		public void SetVectors( Vector2d vt1, Vector2d vt2 )
		{
			if( _vector1 == vt1 && _vector2 == vt2 ) return;
			_isValid             = null;
			_primaryCoverPoses   = null;
			_primaryTilePoses    = null;
			_matrixUnitToPatternSpace = null;
			_vector1 = vt1;
			_vector2 = vt2;

			OnTilePatternChanged();
			OnPropertyChanged("Vector1");
			OnPropertyChanged("Vector2");
		}
		public Vector2d Vector1
		{
			get
			{
				return _vector1;
			}
		}
		public Vector2d Vector2
		{
			get
			{
				return _vector2;
			}
		}
		/// <summary>
		/// The cast cannot throw: if _isValid was null, Update calls UpdateIsValid, and every path
		/// through that method assigns a value.
		/// </summary>
		public bool IsValid
		{
			get
			{
				Update();
				return (bool)_isValid;
			}
		}
		/// <summary>
		/// When any unit's shape was modified in the model, the pattern is marked invalid and the
		/// polygon is cleared through the field, bypassing the setter. Because _isValid becomes
		/// false rather than null, Update will not recompute it until the pattern is invalidated
		/// again.
		/// </summary>
		public bool Validate()
		{
			bool hasModified = false;
			foreach( TileUnit tu in _tileUnits )
			{
				if( tu.IsTileShapeModifiedInModel )
				{
					hasModified = true;
					break;
				}
			}
			if( !hasModified ) return true;

			_isValid = false;
			_patternPoly = null;
			_primaryCoverPoses = null;
			_primaryTilePoses = null;
			_matrixUnitToPatternSpace = null;

			return false;
		}
		public bool IsAssignable
		{
			get { return IsValid || IsRandomPlank; }
		}

		/// <summary>
		/// Returns candidate lattice vector pairs for the current outline. The list is empty when
		/// there is no outline or the outline has holes.
		/// </summary>
		public IList<KeyValuePair<Vector2d, Vector2d>> GetAllTiling( bool rectVariants )
		{
			Update();

			List<KeyValuePair<Vector2d, Vector2d>> lst = new List<KeyValuePair<Vector2d, Vector2d>>();
			if( InnerPatternPoly != null && InnerPatternPoly.PolyType != PolyType.Holed )
			{
				Polygon2dObj obj = InnerPatternPoly;
				GeoApiTiling.GetTesselation( obj, lst, rectVariants );
			}
			return lst;
		}

		public IList<ITileProduct> TileProducts
		{
			get
			{
				Update();
				return _readOnlyTileProds;
			}
		}

		/// <summary>
		/// The getter returns the product of the first addon with the Grout method. The setter
		/// relies on the SetAddon override below, which removes every existing grout addon first.
		/// </summary>
		public IProduct GroutProduct
		{
			get
			{
				if( _addons.Count == 0 ) return null;

				for( int i=0; i < _addons.Count; ++i )
				{
					ProductAddon addon = _addons[ i ];
					if( addon.Method == AddonMethod.Grout ) return addon.Product;
				}
				return null;
			}
			set
			{
				if( GroutProduct == value ) return;
				SetAddon( value, AddonMethod.Grout );
				OnPropertyChanged( "GroutProduct" );
			}
		}

		/// <summary>
		/// The value is clamped to [0, 25.4], so -3 becomes 0 and 30 becomes 25.4. A change within
		/// geometric tolerance is ignored. _groutWidth is stored before Update so the rescale reads
		/// the new width, and rescaling is skipped when there are no units or no merged outline.
		/// </summary>
		[ProductProperty( ProductChangeAffect.Estimation )]
		public double GroutWidth
		{
			get
			{
				return _groutWidth;
			}
			set
			{
				value = Math.Max( 0d, value );
				value = Math.Min( value, 25.4 );

				if( GeoMath.AreGeoEqual( _groutWidth, value ) ) return;

				_groutWidth = value;

				Update();
				if( _tileUnits.Count == 0 ) return;

				if( InnerPatternPoly == null ) return;
				SetGrountByScale();
			}
		}

		/// <summary>
		/// Works only for exactly one unmodified unit. The tile polygon is offset by half the grout
		/// width with a straight skeleton, the offset outline must be a single polygon without
		/// holes, and the tessellation nearest the current vectors is chosen. Any failure returns
		/// false before state is touched. On success the unit's grouted polygon, the outline and
		/// the vectors are replaced and the pattern is marked valid.
		/// </summary>
		private bool SetGroutByOffset()
		{
			if( _tileUnits.Count != 1 ) return false;

			TileUnit tu = _tileUnits[ 0 ];
			if( tu == null ) return false;
			if( tu.ModifiedUnitPolygon != null ) return false;
			Polygon2dObj tileOff = tu.TileUnitPolygon;
			if( tileOff == null ) return false;

			GeometryLib.Skeleton.Skeleton tileSkln = new GeometryLib.Skeleton.Skeleton( tileOff, false );
			tileSkln.Process( _groutWidth / 2d );
			List<Polygon2dObj> offps = new List<Polygon2dObj>();
			tileSkln.GetOffset( offps );
			if( offps.Count != 1 ) return false;

			Polygon2dObj groutedUnitPoly = offps[ 0 ];
			if( groutedUnitPoly == null ) return false;

			Region2dObj groutedRgn = groutedUnitPoly as Region2dObj;
			if( groutedRgn != null && groutedRgn.HoleCount > 0 ) return false;	// don't handle holed poly

			List<KeyValuePair<Vector2d, Vector2d>> tilings = new List<KeyValuePair<Vector2d, Vector2d>>();
			GeoApiTiling.GetTesselation( groutedUnitPoly, tilings, true );
			if( tilings.Count == 0 ) return false;
		
			int nearest = GeoApiTiling.GetNearestTiling( _vector1, _vector2, tilings );
			if( nearest < 0 ) return false;

			KeyValuePair<Vector2d, Vector2d> nextTiling = tilings[ nearest ];

			tu.GroutedPolygon = groutedUnitPoly;
			InnerPatternPoly	= groutedUnitPoly;
			_primaryCoverPoses = null;
			_primaryTilePoses = null;

			_vector1 = nextTiling.Key;
			_vector2 = nextTiling.Value;

			_isValid = true;

			OnTilePatternChanged();
			OnPropertyChanged( null );

			return true;
		}

		/// <summary>
		/// Scales each unit's grouted polygon about the origin, then moves the unit's tile matrix
		/// by its centroid shift. The tile follows its cell without being scaled itself. The
		/// outline is transformed in place, bypassing the setter, so the caches are cleared by
		/// hand, and the vectors get the same scale so the lattice still fits.
		/// </summary>
		private void SetGrountByScale()
		{
			double scaleX, scaleY;
			GetScaleByGrout( out scaleX, out scaleY );
			if( GeoMath.AreGeoEqual( scaleX, 1d ) && GeoMath.AreGeoEqual( scaleY, 1d ) ) return;

			Matrix2d m = new Matrix2d( );
			m.Scale( scaleX, scaleY, Matrix2dOrder.Matrix2dOrderAppend );

			for( int i=0; i<_tileUnits.Count; ++i )
			{
				TileUnit u = _tileUnits[ i ];
				Polygon2dObj seg = u.GroutedPolygon;
				Point2d pnt = seg.PolyInfo.Centroid;
				seg.Transform( m );
				Point2d npnt = seg.PolyInfo.Centroid;
				Vector2d vt = npnt - pnt;
				u.InnerTileMatrix.Translate( vt.I, vt.J, Matrix2dOrder.Matrix2dOrderAppend );
				u.GroutedPolygon = seg;
			}
			InnerPatternPoly.Transform( m );
			_matrixUnitToPatternSpace = null;
			_primaryCoverPoses = null;
			_primaryTilePoses = null;
			
			m.Transform( ref _vector1 );
			m.Transform( ref _vector2 );

			OnTilePatternChanged();
			OnPropertyChanged( null );
		}
		/// <summary>
		/// Finds x, y scale factors that turn the outline area into the target grouted area ta. The
		/// factors also make width and height grow by the same absolute length, because w*x +
		/// (h-w)*x... reduces to w*x - w = h*y - h with y = r/x. The result stays (1, 1) when a
		/// ratio is infinite, for example a zero-area outline.
		/// </summary>
		private void GetScaleByGrout( out double scaleX, out double scaleY )
		{
			scaleX = scaleY = 1d;
			double uia = InnerPatternPoly.SignedArea;
			double? ta = null;

			// For a single unit, the target area is the exact area of the tile offset by half the
			// grout width.
			if( _tileUnits.Count == 1 )
			{
				Polygon2dObj tileOff = _tileUnits[ 0 ].TileUnitPolygon;
				GeometryLib.Skeleton.Skeleton tileSkln = new GeometryLib.Skeleton.Skeleton( tileOff, false );
				tileSkln.Process( _groutWidth / 2d );
				List<Polygon2dObj> offps = new List<Polygon2dObj>();
				tileSkln.GetOffset( offps );
				if( offps.Count == 1 ) ta = offps[ 0 ].SignedArea;
			}
			if( ta == null )
			{
				double its = 0d, pls = 0d;
				for( int i = 0; i < _tileUnits.Count; ++i )
				{
					ITileUnit tu = _tileUnits[ i ];
					Polygon2dObj ps = tu.TileUnitPolygon;

					its += ps.SignedArea;
					pls += ps.Perimeter;
				}
				// Multiple units use the positive root of a*t^2 - (b*c/4)*t - (a + b*c/4) = 0 as a
				// linear scale. Example: two 100x100 tiles with grout 4 give a=20000, b=800,
				// bb=-800, cc=-20800 and root 40800. So tr = (800+40800)/40000 = 1.04 (side 104)
				// and ta = 21632.
				double a = its, b = pls, c = _groutWidth, aa = a;
				double bb = -b * c / 4;
				double cc = -(a + b * c / 4);
				double tr = (-bb + Math.Sqrt( bb * bb + Math.Abs( 4 * aa * cc ) )) / (2 * aa);
				ta = its * tr * tr;
			}
			double r = ((double)ta) / uia;
			if( GeoMath.IsInfinite( r ) ) return;

			Rect2d rct = InnerPatternPoly.BoundingRect;
			double b2 = rct.Width, c2 = rct.Height;
			// Example: r = 1.0816 with a 200x100 bounding box gives x2 of about 1.0267 and y2 of
			// about 1.0535. Both sides grow by about 5.35.
			double aa2 = b2, bb2 = c2 - b2, cc2 = -c2 * r;
			double x2 = (-bb2 + Math.Sqrt( bb2 * bb2 + Math.Abs( 4 * aa2 * cc2 ) )) / (2 * aa2);
			double y2 = r / x2;
			if( GeoMath.IsInfinite( x2 ) || GeoMath.IsInfinite( y2 ) ) return;

			scaleX = x2;
			scaleY = y2;
		}

		/// <summary>
		/// Reads _tileProducts without calling Update, so a stale (empty) list yields 0.
		/// </summary>
		public double Thickness
		{ 
			get
			{ 
				double ret = 0;
				for(int i=0; i<_tileProducts.Count; ++i)
				{
					ret = Math.Max( ret, _tileProducts[ i ].Thickness );
				}
				return ret;
			}
		}

		/// <summary>
		/// Only a pattern with one unit and one tile product is handled. Reading TileProducts runs
		/// Update before the modified flags are cleared, and the grout is then rebuilt by offset.
		/// </summary>
		public bool UpdateAfterTileShapeChanged()
		{
			if( TileUnits.Count != 1 || TileProducts.Count != 1 ) return false;
			foreach( TileUnit tu in _tileUnits ) tu.IsTileShapeModifiedInModel = false;
			return SetGroutByOffset();
		}

		internal Dictionary<ITileProduct, List<TileRandomizer>> InnerRandomizer
		{
			get { return _dictRandomizer; }
		}
		/// <summary>
		/// Only a tile used by a unit can own randomizers. Anything else gets the shared empty
		/// read-only list, and the real list is returned through a read-only wrapper.
		/// </summary>
		public IList<TileRandomizer> GetRandomizers( ITileProduct org )
		{
			if( org == null || IsRandomizer( org ) != false ) return _emptyRandomizers;

			List<TileRandomizer> lst;
			_dictRandomizer.TryGetValue( org, out lst );
			if( lst == null ) return _emptyRandomizers;
			return lst.AsReadOnly();
		}
		/// <summary>
		/// A null or empty list removes org's entry. The input is copied before the stored list is
		/// cleared, because a list from GetRandomizers wraps that same stored list and would
		/// otherwise be emptied first.
		/// </summary>
		public bool SetRandomizers( ITileProduct org, IList<TileRandomizer> lst )
		{
			if(org == null || IsRandomizer(org) != false) return false;

			if( lst == null || lst.Count == 0 )
			{
				_dictRandomizer.Remove( org );
				UpdateTileProducts();;
				return true;
			}

			List<TileRandomizer> lst1 = new List<TileRandomizer>( lst );
			List<TileRandomizer> lst2;
			_dictRandomizer.TryGetValue( org, out lst2 );
			if( lst2 == null )
			{
				lst2 = new List<TileRandomizer>();
				_dictRandomizer[ org ] = lst2;
			}
			lst2.Clear();

			foreach( TileRandomizer rd in lst1 )
			{
				// An entry is kept only if its tile is non-null, IsRandomizer reports it as a unit
				// tile (false), and it is congruent with org.
				if( rd.Tile == null || IsRandomizer( rd.Tile ) != false || !TilePatternTemplate.AreCongruent( rd.Tile, org ) ) continue;
				lst2.Add( rd );
			}

			ValidateRandomizers( lst2 );
			UpdateTileProducts();;
			return true;
		}
		/// <summary>
		/// Keeps at most the first ten entries and drops entries with a null tile. Shares below
		/// 0.01 are raised to 0.01. A total above 0.95 is scaled down to 0.95, leaving the original
		/// at least 5%: 0.5, 0.4 and 0.2 (total 1.1) become about 0.432, 0.345 and 0.173. The list
		/// ends sorted by tile FepID.
		/// </summary>
		private void ValidateRandomizers( List<TileRandomizer> lst )
		{
			if( lst == null || lst.Count == 0 ) return;

			if( lst.Count > 10 ) lst.RemoveRange( 10, lst.Count - 10 );

			for( int i = 0; i < lst.Count; ++i )
			{
				TileRandomizer rd = lst[ i ];
				if( rd.Tile == null )
				{
					lst.RemoveAt( i );
					--i;
				}
				else if( rd.Percent.Value < 0.01 ) lst[ i ] = new TileRandomizer( rd.Tile, new PrecisionDouble( 0.01, -3 ) );
			}
			PrecisionDouble total = TileRandomizer.GetTotalPercent( lst );
			if( total.Value > 0.95 )
			{
				for( int i = 0; i < lst.Count; ++i )
				{
					TileRandomizer rd = lst[ i ];
					lst[ i ] = new TileRandomizer( rd.Tile, new PrecisionDouble( rd.Percent.Value / total.Value * 0.95, rd.Percent.Precision ) );
				}
			}
			lst.Sort( TileRandomizer.CompareRandomizerFepID );
		}
		/// <summary>
		/// The tile is not checked here, and duplicates are allowed. ValidateRandomizers removes an
		/// entry whose tile is null.
		/// </summary>
		public bool AddRandomizer( ITileProduct org, ITileProduct tile, PrecisionDouble percent )
		{
			if( org == null || IsRandomizer( org ) != false ) return false;

			List<TileRandomizer> lst;
			_dictRandomizer.TryGetValue( org, out lst );
			if( lst == null )
			{
				lst = new List<TileRandomizer>();
				_dictRandomizer[ org ] = lst;
			}
			lst.Add( new TileRandomizer( tile, percent ) );

			ValidateRandomizers( lst );
			UpdateTileProducts();;
			return true;
		}
		/// <summary>
		/// Removes every entry for that tile by reference and returns true even if nothing matched.
		/// An emptied list stays in the dictionary until NormalizeDictRandom removes it.
		/// </summary>
		public bool RemoveRandomizer( ITileProduct org, ITileProduct tile )
		{
			if( org == null || IsRandomizer( org ) != false ) return false;

			List<TileRandomizer> lst;
			_dictRandomizer.TryGetValue( org, out lst );
			for( int i = 0; lst != null && i < lst.Count; ++i )
			{
				if( lst[ i ].Tile == tile )
				{
					lst.RemoveAt( i );
					--i;
				}
			}
			UpdateTileProducts();;
			return true;
		}
		public void ClearRandomizer()
		{
			if(_dictRandomizer.Count == 0) return;
			_dictRandomizer.Clear();
			UpdateTileProducts();
		}

		/// <summary>
		/// The original keeps whatever the randomizers leave: with a total of 0.95 it returns 0.05.
		/// A tile without randomizers, or one that is not a unit tile, returns 1.
		/// </summary>
		public PrecisionDouble GetPercentAsOnlyOrignal( ITileProduct org )
		{
			if(org == null || IsRandomizer( org ) != false ) return new PrecisionDouble( 1.0 , 0);

			List<TileRandomizer> lst;
			_dictRandomizer.TryGetValue( org, out lst );
			if( lst == null || lst.Count == 0 ) return new PrecisionDouble( 1.0, 0 );

			PrecisionDouble total = TileRandomizer.GetTotalPercent( lst );
			total = new PrecisionDouble( 1.0 - total.Value, total.Precision );
			return total;
		}
		/// <summary>
		/// Asking about org itself returns its remaining share. Otherwise the stored share of rnd
		/// is returned, or a default PrecisionDouble when rnd is not in org's list.
		/// </summary>
		public PrecisionDouble GetPercentAsOrignalOrRandomizer( ITileProduct org, ITileProduct rnd )
		{
			if( org == null || rnd == null ) return new PrecisionDouble( );
			if( org == rnd ) return GetPercentAsOnlyOrignal( org );

			List<TileRandomizer> lst;
			_dictRandomizer.TryGetValue( org, out lst );
			if( lst == null || lst.Count == 0 ) return new PrecisionDouble( );

			for( int i = 0; i < lst.Count; ++i )
			{
				TileRandomizer rd = lst[ i ];
				if( rd.Tile == rnd ) return rd.Percent;
			}
			return new PrecisionDouble( );
		}
		/// <summary>
		/// Collects every unit tile that gives rnd a positive share. When none does, rnd is listed
		/// as its own original at 100%.
		/// </summary>
		public IDictionary<ITileProduct, PrecisionDouble> GetOriginalTiles( ITileProduct rnd )
		{
			Dictionary<ITileProduct, PrecisionDouble> dict = new Dictionary<ITileProduct, PrecisionDouble>();
			foreach( ITileProduct org in TileProducts )
			{
				if( IsRandomizer( org ) != false ) continue;
				PrecisionDouble sp = GetPercentAsOrignalOrRandomizer( org, rnd );
				if( GeoMath.AreGeoLessOrEqual( sp.Value, 0.0 ) ) continue;
				dict[ org ] = sp;
			}
			if( dict.Count == 0 ) dict[ rnd ] = new PrecisionDouble( 1, 0 );
			return dict;
		}

		/// <summary>
		/// Tri-state result: false for a tile used by any unit, which takes priority, true for a
		/// tile found only in randomizer lists, and null for a null or unknown tile.
		/// </summary>
		public bool? IsRandomizer( ITileProduct tile )
		{
			if( tile == null ) return null;

			foreach( ITileUnit tu in _tileUnits )
			{
				if( tu.Tile == tile ) return false;
			}

			foreach( KeyValuePair<ITileProduct, List<TileRandomizer>> kv in _dictRandomizer )
			{
				if( kv.Value == null ) continue;

				foreach( TileRandomizer rm in kv.Value )
				{
					if( rm.Tile == tile ) return true;
				}
			}

			return null;
		}
		/// <summary>
		/// Keys whose list is null or empty do not count.
		/// </summary>
		public bool HasRandomizer
		{
			get
			{
				if( _dictRandomizer.Count == 0 ) return false;
				foreach( KeyValuePair<ITileProduct, List<TileRandomizer>> kv in _dictRandomizer )
				{
					if( kv.Value != null && kv.Value.Count > 0 ) return true;
				}
				return false;
			}
		}

		public bool IsRandom( ITileProduct tile )
		{
			 return GetRandomizers( tile ).Count != 0 || IsRandomizer( tile ) == true;
		}
		/// <summary>
		/// TileProducts runs Update, so randomizer tiles are part of the list scanned here.
		/// </summary>
		public IList<ITileProduct> Randomizers()
		{
			List<ITileProduct> lst = new List<ITileProduct>();

			foreach( ITileProduct tp in TileProducts )
			{
				if( IsRandomizer( tp ) == true && !lst.Contains( tp ) ) lst.Add( tp );
			}
			return lst.AsReadOnly();
		}

		/// <summary>
		/// With checkSame, both tiles must match on hatch and model. The replacement loops sit
		/// inside the loop over units, so a pattern with no units replaces nothing yet still
		/// returns true. The dictionary is iterated over a snapshot so a key can be re-inserted.
		/// _tileProducts is not re-sorted after the swap.
		/// </summary>
		public bool ReplaceTileReference( ITileProduct oldTile, ITileProduct newTile, bool checkSame )
		{
			if( oldTile == null || newTile == null || (checkSame && !oldTile.IsSameWith( newTile, ProdCompareType.Hatch | ProdCompareType.Model )) ) return false;

			foreach( TileUnit tu in _tileUnits )
			{
				if( tu.Tile == oldTile ) tu.Tile = newTile;
				for( int j = 0; j < _tileProducts.Count; ++j )
				{
					if( _tileProducts[ j ] == oldTile ) _tileProducts[ j ] = newTile;
				}

				foreach( KeyValuePair<ITileProduct, List<TileRandomizer>> kvp in new List<KeyValuePair<ITileProduct, List<TileRandomizer>>>( _dictRandomizer ) )
				{
					foreach( TileRandomizer rz in kvp.Value )
					{
						if( rz.Tile == oldTile ) rz.Tile = newTile;
					}
					if( kvp.Key == oldTile )
					{
						_dictRandomizer.Remove( kvp.Key );
						_dictRandomizer[ newTile ] = kvp.Value;
					}
				}
			}
			return true;
		}

		public IList<IProduct> ChildProducts
		{
			get
			{
				Update();
				return _readOnlyChildProds;
			}
		}

		public override bool IsSameWith( IProduct rhsI, ProdCompareType cmpt )
		{
			if( this == rhsI ) return true;
			if( !base.IsSameWith( rhsI, cmpt ) ) return false;

			return ProductBase.ArePatternContextSame( this, rhsI as ITilePattern, cmpt );
		}

		/// <summary>
		/// Removes entries whose list is null or empty. The keys are collected first because the
		/// dictionary cannot change while it is being enumerated.
		/// </summary>
		internal void NormalizeDictRandom()
		{
			if( _dictRandomizer == null ) _dictRandomizer = new Dictionary<ITileProduct, List<TileRandomizer>>();
			if( _dictRandomizer.Count == 0 ) return;

			List<ITileProduct> lst = null;
			foreach( KeyValuePair<ITileProduct, List<TileRandomizer>> kv in _dictRandomizer )
			{
				if( kv.Value == null || kv.Value.Count == 0 )
				{
					if( lst == null ) lst = new List<ITileProduct>();
					lst.Add( kv.Key );
				}
			}

			if( lst == null ) return;

			foreach( ITileProduct tp in lst ) _dictRandomizer.Remove( tp );
		}
		
		/// <summary>
		/// Shows the grout width, in inch fractions under the imperial system and in millimetres
		/// otherwise. A zero width gives an empty string.
		/// </summary>
		public override string SizeDesc
		{
			get
			{
				if( GeoMath.AreGeoLessOrEqual(_groutWidth, 0d) ) return string.Empty;
				return Measure.LengthToString( new PrecisionDouble( _groutWidth, 1 ), Measure.CurrentSystem == MeasureSystem.Imperial ? LengthUnit.InchFraction : LengthUnit.Millimeter );
			}
		}
		/// <summary>
		/// Templates show only the ID. Other patterns append a space and SizeDesc, which can be
		/// empty.
		/// </summary>
		public override string Caption
		{
			get
			{
				if(IsTemplate) return _fepID;

				StringBuilder sb = new StringBuilder();
				sb.Append( _fepID );
				sb.Append( ' ' );
				sb.Append( SizeDesc );
				return sb.ToString();
			}
		}
		
		/// <summary>
		/// A pattern cannot be an addon of another product, and its IsAddon setter ignores the
		/// value. It can carry addons such as grout.
		/// </summary>
		public override bool CanBeAddonOfOther
		{
			get
			{
				return false;
			}
		}
		public override bool IsAddon
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		public override bool IsAddonChangeable
		{
			get
			{
				return false;
			}
		}
		public override bool CanHaveAddon
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// For grout, every existing grout addon is removed before the base adds the new one, so
		/// GroutProduct finds the latest grout.
		/// </summary>
		public override IProductAddon SetAddon( IProduct prod, AddonMethod method )
		{
			if( method == AddonMethod.Grout )
			{
				for( int i = 0; i < _addons.Count; ++i )
				{
					ProductAddon addon = _addons[ i ];
					if( addon.Method == AddonMethod.Grout )
					{
						_addons.RemoveAt( i );
						--i;
					}
				}
			}
			return base.SetAddon( prod, method );
		}

		/// <summary>
		/// The matrix rows use only the directions of the two vectors, not their lengths. The
		/// matrix is then rotated by the layout direction and moved to patternPos. An invalid
		/// pattern gets a default-constructed matrix.
		/// </summary>
		public Matrix2d GetMatrixPatternSpaceToLogical( Point2d patternPos, Angle layoutDir )
		{
			if( !IsValid ) return new Matrix2d();

			Vector2d v1 = this.Vector1, v2 = this.Vector2;
			Angle ang1 = v1.Angle, ang2 = v2.Angle;
			Matrix2d m = new Matrix2d( ang1.Cos, ang1.Sin, ang2.Cos, ang2.Sin, 0, 0 );
			m.Rotate( layoutDir, Matrix2dOrder.Matrix2dOrderAppend );
			m.Translate( (Vector2d)patternPos, Matrix2dOrder.Matrix2dOrderAppend );

			return m;
		}
		
		/// <summary>
		/// The result is the inverse of the pattern-to-logical matrix, taken at the outline's
		/// bounding-box bottom-left with Angle.Right, and cached until the lattice or outline
		/// changes. A new Matrix2d is built from the cache on each read, so the Multiply in
		/// GetMatrixToLogical does not alter the cache.
		/// </summary>
		public Matrix2d MatrixToPatternSpace
		{
			get
			{
				if( _matrixUnitToPatternSpace == null )
				{
					Point2d left2dPos = InnerPatternPoly == null ? new Point2d() : InnerPatternPoly.BoundingRect.BottomLeft;
					
					_matrixUnitToPatternSpace = GetMatrixPatternSpaceToLogical( left2dPos, Angle.Right );
					_matrixUnitToPatternSpace.Invert();
				}

				return new Matrix2d( _matrixUnitToPatternSpace );
			}
		}
		public Matrix2d GetMatrixToLogical( Point2d patternPos, Angle layoutDir )
		{
			Matrix2d m = MatrixToPatternSpace;
			m.Multiply( GetMatrixPatternSpaceToLogical( patternPos, layoutDir ), Matrix2dOrder.Matrix2dOrderAppend );

			return m;
		}
		/// <summary>
		/// Shifts the position by whole lattice steps in the layout direction. For example, pos1=2
		/// and pos2=-1 move it by 2*Vector1 - Vector2.
		/// </summary>
		public Matrix2d GetMatrixToLogical( Point2d patternPos, Angle layoutDir, int pos1, int pos2 )
		{
			Vector2d v1 = Vector1;
			v1.Rotate( layoutDir );
			Vector2d v2 = Vector2;
			v2.Rotate( layoutDir );

			patternPos += v1 * pos1;
			patternPos += v2 * pos2;
			return GetMatrixToLogical( patternPos, layoutDir );
		}

		public IList<PatternPos> PrimaryCoverPositions
		{
			get
			{
				UpdatePrimaryPositions();
				return _primaryCoverPoses;
			}
		}
		public IDictionary<TilePosition,Poly2dInfo> PrimaryTilePositions
		{
			get
			{
				UpdatePrimaryPositions();
				return _primaryTilePoses;
			}
		}

		/// <summary>
		/// Both caches are created empty before the validity check, so an invalid pattern caches
		/// empty results rather than null. The outline is moved so its bounding-box bottom-left
		/// sits at the origin. Lattice positions are then visited ring by ring outward, and each
		/// grouted unit, shifted by i*vi + posJ*vj + offset, is clipped to the cell spanned by the
		/// vectors. Each piece inside the cell is stored.
		/// </summary>
		private void UpdatePrimaryPositions()
		{
			if( _primaryCoverPoses != null && _primaryTilePoses != null ) return;
			_primaryCoverPoses = new List<PatternPos>();
			_primaryTilePoses  = new Dictionary<TilePosition, Poly2dInfo>();

			if( !IsValid ) return;

			Vector2d vi = Vector1, vj = Vector2;
			Angle ai = vi.Angle, aj = vj.Angle;
			if( !ai.IsValid || !aj.IsValid ) return;

			Polygon2dObj patPoly = PatternPolygon;
			Vector2d offset = -(Vector2d)patPoly.BoundingRect.BottomLeft;
			Poly2dInfo diamond = GetDiamondPoly( vi, vj ).PolyInfo;
			
			List<Poly2dInfo> unitPolys = new List<Poly2dInfo>();
			for( int i = 0; i < _tileUnits.Count; ++i )
			{
				ITileUnit tu = _tileUnits[ i ];
				unitPolys.Add( tu.GroutedPolygon.PolyInfo );
			}
			 
			List<Polygon2dObj> outside = new List<Polygon2dObj>(), inside = new List<Polygon2dObj>();
			patPoly.Offset( offset );
			Angle lfai = ai.LeftAngle, lfaj = aj.LeftAngle;
			Vector2d leftI = (Vector2d)lfai, leftJ = (Vector2d)lfaj;

			Interval proji = patPoly.Project( lfai );
			proji.ExpandToInclude( diamond.Project( lfai ) );
			Interval projj = patPoly.Project( lfaj );
			projj.ExpandToInclude( diamond.Project( lfaj ) );

			// stepI is the spacing between lattice rows measured along the normal of vi, and the
			// same holds for stepJ. The ring limit is the outline's projected extent divided by
			// that step, plus a margin of two.
			double stepI = Math.Abs( vj.Dot( leftI ) ), stepJ = Math.Abs( vi.Dot( leftJ ) );
			int iiter = (int)Math.Ceiling( Math.Max( Math.Abs( proji.Max ), Math.Abs( proji.Min ) ) / stepI ) + 2;
			int jiter = (int)Math.Ceiling( Math.Max( Math.Abs( projj.Max ), Math.Abs( projj.Min ) ) / stepJ ) + 2;
			int maxRadius = Math.Max( iiter, jiter );

			bool foundAny = false;

			for( int j = 0 ; ; ++j)
			{
				if(j > maxRadius) break;
				int i, posJ;
				bool foundInRing = false;
				if( GetInitPos( j, out i, out posJ ) )
				{
					do
					{
						Vector2d move = vi * i + vj * posJ + offset;
						bool found = false;
						for( int k = 0; k < unitPolys.Count; ++k )
						{
							Poly2dInfo unitPoly = unitPolys[ k ];
							// The shared PolyInfo is offset in place and moved back after the
							// boolean, so the next position starts from the unshifted polygon.
							unitPoly.Offset( move );
							outside.Clear();
							inside.Clear();
							GeoApiPoly.GetBoolean( diamond, unitPoly, outside, inside, true, true, false, false, true );
							if( inside.Count != 0 )
							{
								Poly2dInfo insidePoly = Poly2dInfo.GetPolyInfo( inside );
								TilePosition tilePos = new TilePosition( i, posJ, k);
								_primaryTilePoses[ tilePos ] = insidePoly;
								foundInRing = true;
								foundAny = true;
								found = true;
							}
							unitPoly.Offset( -move );
						}
						if( found ) _primaryCoverPoses.Add( new PatternPos( i, posJ ) );
					} while( GetNextPos( i, posJ, j, out i, out posJ ) );
				}

				// Walking stops at the first ring with no hit once some ring has produced a hit,
				// or when the ring limit is passed.
				if( foundAny && !foundInRing ) break;
			}
		}

        /// <summary>
        /// Builds the parallelogram with corners 0, vI, vI+vJ and vJ, oriented anticlockwise.
        /// </summary>
        private static Polygon2d GetDiamondPoly( Vector2d vtI, Vector2d vtJ )
		{
			List<Line2dObj> lns = new List<Line2dObj>();
			Line2d ln = new Line2d( new Point2d(), new Point2d() + vtI );
			lns.Add( ln );
			ln = new Line2d( ln.To, ln.To + vtJ );
			lns.Add( ln );
			ln = new Line2d( ln.To, ln.To - vtI );
			lns.Add( ln );
			ln = new Line2d( ln.To, new Point2d() );
			lns.Add( ln );

			Polygon2d diap = new Polygon2d();
			diap.CreateDirect( lns );
			diap.MakeAntiClockwise();
			return diap;
		}

        /// <summary>
        /// Each ring starts at its corner (-radius, -radius).
        /// </summary>
        private static bool GetInitPos( int radius, out int nx, out int ny )
		{
			nx = ny = -radius;
			return radius >= 0;
		}
        /// <summary>
        /// Walks a square ring anticlockwise: bottom edge rightward, right edge up, top edge
        /// leftward, then left edge down. It stops before returning to the start. Radius 0 yields
        /// only (0,0). Radius 1 visits (-1,-1), (0,-1), (1,-1), (1,0), (1,1), (0,1), (-1,1) and
        /// (-1,0), then returns false.
        /// </summary>
        private static bool GetNextPos( int x, int y, int radius, out int nx, out int ny )
		{
			if( radius <= 0 || x > radius || x < -radius || y > radius || y < -radius )
			{
				nx = x;
				ny = y;
				return false;
			}

			if( y == -radius )
			{
				nx = x == radius ? x : x + 1;
				ny = x == radius ? y + 1 : y;
				return true;
			}
			if( x == radius )
			{
				nx = y == radius ? x - 1 : x;
				ny = y == radius ? y : y + 1;
				return true;
			}
			if( y == radius )
			{
				nx = x == -radius ? x : x - 1;
				ny = x == -radius ? y - 1 : y;
				return true;
			}
			if( x == -radius )
			{
				nx = y == -radius ? x + 1 : x;
				ny = y == -radius ? y : y - 1;
				return nx != -radius || ny != -radius;
			}
			nx = x;
			ny = y;
			return false;
		}

		/// <summary>
		/// Missing vectors fall back to NormalRight and NormalUp, and a missing grout width keeps
		/// the current value. The outline goes through the setter, and the position caches are then
		/// cleared explicitly. Randomizer keys are read as tile products and each value as a list
		/// of randomizers.
		/// </summary>
		public override void FromXml( XmlElement xmlEle, IXmlContext cnt )
		{
			base.FromXml( xmlEle, cnt );

			_isTemplate = xmlEle.GetBoolAttribute( "isTemplate", false );
			_isSysTemplate = xmlEle.GetBoolAttribute( "isSysTemplate", false );
			_matcher       = xmlEle.GetAttribute( "matcher" );

			xmlEle.FromChildElement( cnt, "tileUnits", _tileUnits );
			InnerPatternPoly = XmlProdToolkit.FromChildElementPolyOrRng( xmlEle, cnt, "patternPoly" );

			_primaryCoverPoses = null;
			_primaryTilePoses = null;

			Vector2d? vt = Vector2d.FromString( xmlEle.GetAttribute( "vector1" ) );
			_vector1 = vt == null ? Vector2d.NormalRight : vt.Value;
			vt = Vector2d.FromString( xmlEle.GetAttribute( "vector2" ) );
			_vector2 = vt == null ? Vector2d.NormalUp : vt.Value;
			_groutWidth = xmlEle.GetDoubleAttribute( "groutWidth", _groutWidth );
			_isValid = xmlEle.GetAttributeAsBool( "isValid" );

			xmlEle.FromChildElement( cnt, "tileProds", _tileProducts );
			xmlEle.FromChildElementDict( cnt, "dictRandomizer", _dictRandomizer,
				( e, nm ) => e.FromChildElement( cnt, nm ) as ITileProduct, 
				( e, nm ) =>
				{
					List<TileRandomizer> lst = new List<TileRandomizer>();
					e.FromChildElement( cnt, nm, lst );
					return lst;
				} );
		}

		/// <summary>
		/// isValid is written only when it is known, so an unknown state is not saved as false.
		/// </summary>
		public override void ToXml( XmlElement xmlEle, IXmlContext cnt )
		{
			base.ToXml( xmlEle, cnt );

			xmlEle.SetAttribute( "isTemplate", _isTemplate );
			xmlEle.SetAttribute( "isSysTemplate", _isSysTemplate );
			xmlEle.SetAttribute( "matcher",       _matcher );
			
			xmlEle.ToChildElement( cnt, "tileUnits", _tileUnits );
			XmlProdToolkit.ToChildElementPolyOrRgn( xmlEle, cnt, "patternPoly", InnerPatternPoly );
			xmlEle.SetAttribute( "vector1", _vector1.ToString() );
			xmlEle.SetAttribute( "vector2", _vector2.ToString() );
			xmlEle.SetAttribute( "groutWidth", _groutWidth );
			if( _isValid != null ) xmlEle.SetAttribute( "isValid", (bool)_isValid );

			xmlEle.ToChildElementLazy( cnt, "tileProds", _tileProducts );
			xmlEle.ToChildElementDict( cnt, "dictRandomizer", _dictRandomizer,
				( e, nm, v ) => e.ToChildElementLazy( cnt, nm, v ),
				( e, nm, v ) => e.ToChildElement( cnt, nm, v ) );
		}

		private bool _isTemplate = false, _isSysTemplate = false;
		private bool _isAvailable = true;
		private string _matcher = string.Empty;
		private Vector2d _vector1 = Vector2d.NormalRight, _vector2 = Vector2d.NormalUp;
		/// <summary>
		/// null means Update must recompute the outline and validity. The false start means a new
		/// pattern computes nothing until SetVectors or InvalidatePattern sets it to null.
		/// </summary>
		private bool? _isValid = false;

		/// <summary>
		/// Distinct tile products sorted by FepID, covering unit tiles and then randomizer tiles.
		/// Empty means stale.
		/// </summary>
		private List<ITileProduct> _tileProducts = new List<ITileProduct>();
		private TileUnitList _tileUnits;
		/// <summary>
		/// Keyed by an original unit tile, and each list holds at most ten substitutes after
		/// ValidateRandomizers.
		/// </summary>
		private Dictionary<ITileProduct, List<TileRandomizer>> _dictRandomizer = new Dictionary<ITileProduct, List<TileRandomizer>>();
		private IList<ITileUnit> _itileUnits;
		private Polygon2dObj _patternPoly;
		private double _groutWidth;
		private IList<ITileProduct> _readOnlyTileProds;

		private IList<IProduct> _readOnlyChildProds;
		private IEventHandlerMgr _TilePatternChangedMgr = EventHandlerMgr.Create();

		/// <summary>
		/// These three caches are rebuilt on demand when null and cleared whenever the lattice or
		/// outline changes.
		/// </summary>
		private Matrix2d _matrixUnitToPatternSpace = null;
		private List<PatternPos> _primaryCoverPoses = null;
		private Dictionary<TilePosition, Poly2dInfo> _primaryTilePoses = null;
		/// <summary>
		/// A single shared empty read-only list returned whenever a tile has no randomizers.
		/// </summary>
		private IList<TileRandomizer> _emptyRandomizers = new List<TileRandomizer>().AsReadOnly();
	} 

}
