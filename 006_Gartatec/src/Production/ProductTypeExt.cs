/*
 * Pairs a product type enum value with a display name and stores both as XML attributes, falling
 * back to the localized enum name whenever no custom name is given or stored. Equality and hashing
 * use the exact type plus the name compared without regard to case, so two instances whose names
 * differ only in case are equal. Static switch tables classify each type by trade, category,
 * assignment kind, direction sensitivity and addon role. The category then decides which units and
 * addon methods are offered; these lists are built once per key and cached as read-only lists,
 * each cache dictionary serving as its own lock.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Production
{
	[Xmlable("ProductTypeExt", IsUnique=true)]
	public sealed class ProductTypeExt : IXmlable
	{
		ProductType _prodType;
		string _typeName;
		/// <summary>
		/// Per-category cache of unit lists built by GetPossibleUnitsImpl; the dictionary is also
		/// the lock object guarding it.
		/// </summary>
		private static Dictionary<ProductCategory, IList<ProductUnit>> _possibleUnits;
		/// <summary>
		/// Per-category cache of the units an addon may use, filled by GetPossibleAddonUnits under
		/// a lock on this dictionary.
		/// </summary>
		private static Dictionary<ProductCategory, IList<ProductUnit>> _possibleAddonUnits;
		/// <summary>
		/// Cache of addon method lists keyed by category and unit type packed into one long, as
		/// built in GetAddonMethods.
		/// </summary>
		private static Dictionary<long, IList<AddonMethod>> _addonMethods;

		/// <summary>
		/// Leaves the type at its default value and the name null until FromXml fills them.
		/// </summary>
		private ProductTypeExt()
		{}

		/// <summary>
		/// Takes its name from the localization of the given type.
		/// </summary>
		public ProductTypeExt( ProductType baseType )
		{
			_prodType = baseType;
			ReloadTypeName();
		}

		/// <summary>
		/// Overwrites any custom name with the localized name of the current type.
		/// </summary>
		public void ReloadTypeName()
		{
			_typeName = ProductDatabase.GetEnumValueLocalization( _prodType );
		}

		public ProductTypeExt( ProductType baseType, string typeName )
		{
			_prodType = baseType;
			// A null or empty name falls back to the localized enum name.
			if( string.IsNullOrEmpty( typeName ) ) typeName = ProductDatabase.GetEnumValueLocalization( _prodType );
			_typeName = typeName;
		}

		public ProductType ProdType
		{
			get { return _prodType; }
		}

		public string TypeName
		{
			get { return _typeName;	}

			set
			{
				// Null or empty assignments are ignored and the previous name is kept.
				if( string.IsNullOrEmpty( value ) ) return;
				_typeName = value;
			}
		}

		#region >>> IXmlable Members <<<

		public void FromXml( XmlElement xmlEle, IXmlContext cnt )
		{
			// The current type is the fallback when the baseType attribute is missing. A missing
			// typeName means ToXml found the name equal to the localized default.
			_prodType = (ProductType)XmlToolkit.GetInt32Attribute( xmlEle, "baseType", (int)_prodType );
			_typeName = XmlToolkit.GetAttribute( xmlEle, "typeName" );

			if( string.IsNullOrEmpty( _typeName ) ) _typeName = ProductDatabase.GetEnumValueLocalization( _prodType );

			// LinearRegular2 and LinealRegular3 are folded into LinearRegular, and any stored name
			// is replaced by the localized one; the tile variants below are handled the same way.
			// GetCategory lists none of these four values, so without this step Category and
			// PossibleUnits would throw for a loaded instance.
			if( _prodType == ProductType.LinearRegular2 || _prodType == ProductType.LinealRegular3 )
			{
				_prodType = ProductType.LinearRegular;
				_typeName = ProductDatabase.GetEnumValueLocalization( _prodType );
			}

			if( _prodType == ProductType.TileRegular2 || _prodType == ProductType.TileRegular3 )
			{
				_prodType = ProductType.Tile;
				_typeName = ProductDatabase.GetEnumValueLocalization( _prodType );
			}
		}

		public void ToXml( XmlElement xmlEle, IXmlContext cnt )
		{
			XmlToolkit.SetAttribute( xmlEle, "baseType", (int)_prodType );
			// The name is written only when it differs from the localized default, so a default
			// name is derived again from the localization current at load time.
			if( _typeName != ProductDatabase.GetEnumValueLocalization( _prodType ) ) XmlToolkit.SetAttribute( xmlEle, "typeName", _typeName );
		}

		#endregion

		#region >>> Object override <<<

		/// <summary>
		/// The type must match exactly, while names are compared ignoring case under the current
		/// culture, so "Tile" and "TILE" are equal.
		/// </summary>
		public static bool Equals( ProductTypeExt lhs, ProductTypeExt rhs )
		{
			if( lhs._prodType != rhs._prodType ) return false;
			return string.Compare( lhs._typeName, rhs._typeName, true ) == 0;
		}

		public override bool Equals( object obj )
		{
			// The check is on the exact runtime type rather than assignability, so only a
			// ProductTypeExt itself can be equal.
			if( obj==null || obj.GetType() != typeof( ProductTypeExt ) ) return false;

			ProductTypeExt rhs = obj as ProductTypeExt;
			return Equals( this, rhs );
		}

		public bool Equals( ProductTypeExt rhs )
		{
			return Equals( this, rhs );
		}

		public static bool operator == ( ProductTypeExt lhs, ProductTypeExt rhs )
		{
			// The reference checks handle the same instance and null operands first, so Equals is
			// reached only when both sides are non-null.
			if( (object)lhs == (object)rhs ) return true;
			if( (object)lhs == null || (object)rhs == null ) return false;
			return lhs.Equals( rhs );
		}

		public static bool operator != ( ProductTypeExt lhs, ProductTypeExt rhs )
		{
			return !( lhs == rhs );
		}

		public override int GetHashCode()
		{
			int hash = _prodType.GetHashCode();			
			// The name is hashed with the same current-culture, case-insensitive rule that Equals
			// uses, so instances that compare equal also hash equal.
			hash ^= StringComparer.CurrentCultureIgnoreCase.GetHashCode( _typeName );

			return hash;
		}

		#endregion

		#region >>> Properties <<<

		public ProductCategory Category
		{
			// Throws NotImplementedException for any type that GetCategory has no case for.
			get { return ProductTypeExt.GetCategory( ProdType ); }
		}

		public IList<ProductUnit> PossibleUnits
		{
			// Resolved through the category, so all types of one category get the same cached
			// list.
			get { return ProductTypeExt.GetPossibleUnits( Category ); }
		}

		public bool IsDirectionSensitive
		{
			get { return ProductTypeExt.IsTypeDirectionSensitive( ProdType ); }
		}

		#endregion

		/// <summary>
		/// Returns true for an equal instance; otherwise the two types must agree on every
		/// classification that IsAlias(ProductType, ProductType) compares.
		/// </summary>
		public bool IsAlias( ProductTypeExt rhs )
		{
			if( null == rhs ) return false;
			if( this == rhs ) return true;
			return ProductTypeExt.IsAlias( ProdType, rhs.ProdType );
		}

		/// <summary>
		/// Creates the three caches before any static method can lock on them or read them.
		/// </summary>
		static ProductTypeExt()
		{
			_possibleUnits = new Dictionary<ProductCategory, IList<ProductUnit>>();
			_possibleAddonUnits = new Dictionary<ProductCategory, IList<ProductUnit>>();
			_addonMethods = new Dictionary<long, IList<AddonMethod>>();
		}

		public static TradeType GetDefTrade( ProductType type )
		{
			// Types with no case here, None included, map to TradeType.None. Count and the generic
			// area and linear types fall under Misc.
			switch( type )
			{
				case ProductType.None:
					break;

				case ProductType.CarpetTile:
				case ProductType.CarpetRoll:
				case ProductType.AreaAdhesive:
					return TradeType.Carpet;

				case ProductType.VinylTile:
				case ProductType.VinylRoll:
					return TradeType.Vinyl;

				case ProductType.WallPaper:
					return TradeType.WallPaper;

				case ProductType.Laminate:
					return TradeType.Laminate;

				case ProductType.Hardwood:
					return TradeType.HardWood;

				case ProductType.Tile:
				case ProductType.Grout:
					return TradeType.Tile;

				case ProductType.Concrete:
					return TradeType.Concrete;

				case ProductType.Paint:
					return TradeType.Paint;

				case ProductType.AreaSurface:
				case ProductType.AreaUnderlay:
				case ProductType.Transition:
				case ProductType.Bullnose:
				case ProductType.Trim:
				case ProductType.WallBase:
				case ProductType.LinearRegular:
				case ProductType.Count:
					return TradeType.Misc;

				case ProductType.Labor:
					return TradeType.Labor;

				case ProductType.Freight:
					return TradeType.Freight;
			}
			return TradeType.None;
		}

		public static bool CanBeAddon( ProductType prodType )
		{
			// Only these types may be attached to another product as an addon.
			switch( prodType )
			{
				case ProductType.AreaUnderlay:
				case ProductType.AreaAdhesive:
				case ProductType.Transition:
				case ProductType.Bullnose:
				case ProductType.Trim:
				case ProductType.WallBase:
				case ProductType.LinearRegular:
				case ProductType.Count:
				case ProductType.Grout:
				case ProductType.Labor:
				case ProductType.Freight:
					return true;
			}
			return false;
		}

		public static bool CanHaveAddon( ProductType prodType )
		{
			// Every other type, including None, may carry addons. Grout, Labor and Freight can be
			// addons themselves but can carry none.
			switch( prodType )
			{
				case ProductType.Grout:
				case ProductType.Labor:
				case ProductType.Freight:
					return false;
			}
			return true;
		}

		public static ProductCategory GetCategory( ProductType prodType )
		{
			// AreaSurface, AreaUnderlay and AreaAdhesive share the Area category with Concrete and
			// Paint. Any value without a case, such as TileRegular2, reaches the throw.
			switch( prodType )
			{
				case ProductType.None:
					return ProductCategory.None;

				case ProductType.CarpetRoll:
				case ProductType.VinylRoll:
				case ProductType.WallPaper:
					return ProductCategory.Roll;

				case ProductType.CarpetTile:
				case ProductType.VinylTile:
				case ProductType.Tile:
				case ProductType.Laminate:
				case ProductType.Hardwood:
					return ProductCategory.Tile;

				case ProductType.Concrete:
				case ProductType.Paint:
					return ProductCategory.Area;

				case ProductType.Grout:
					return ProductCategory.Volume;
			
				case ProductType.TilePattern:
					return ProductCategory.TilePattern;

				case ProductType.AreaSurface:
				case ProductType.AreaUnderlay:
				case ProductType.AreaAdhesive:
					return ProductCategory.Area;

				case ProductType.Transition:
				case ProductType.Bullnose:
				case ProductType.Trim:
				case ProductType.WallBase:
				case ProductType.LinearRegular:
					return ProductCategory.Linear;

				case ProductType.Count:
					return ProductCategory.Count;

				case ProductType.Labor:
				case ProductType.Freight:
					return ProductCategory.General;
			}
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Lazy: checks every enum value up to Freight in ascending numeric order and yields those
		/// whose category matches. The older and layout-only values after Freight have no category.
		/// </summary>
		public static IEnumerable<ProductType> GetTypes( ProductCategory cat )
		{
			foreach( var value in Enum.GetValues( typeof(ProductType) ) )
			{
				var prodType = (ProductType)value;
				// Stopping here keeps GetCategory from throwing on the values that have no case.
				if( prodType > ProductType.Freight ) break;
				if( GetCategory( prodType ) == cat ) yield return prodType;
			}
		}

		public static IList<ProductUnit> GetPossibleUnits( ProductCategory pc )
		{
			// The first request for a category builds the list; later requests return that same
			// read-only instance, which callers cannot modify.
			lock( _possibleUnits )
			{
				IList<ProductUnit> dstList;
				if( _possibleUnits.TryGetValue( pc, out dstList ) && null != dstList ) return dstList;

				// The builder's result is copied before AsReadOnly, so the cached list shares no
				// storage with the list that was returned by the builder.
				IList<ProductUnit> srcList = new List<ProductUnit>( ProductTypeExt.GetPossibleUnitsImpl( pc ) ).AsReadOnly();
				_possibleUnits[pc] = srcList;
				return srcList;
			}
		}

		/// <summary>
		/// TilePattern, and any category without a case, yields an empty list.
		/// </summary>
		private static IList<ProductUnit> GetPossibleUnitsImpl( ProductCategory pc )
		{
			var units = new List<ProductUnit>();
			switch( pc )
			{
				case ProductCategory.TilePattern:
					break;
				
				case ProductCategory.Roll:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					// Roll keeps the area units and every length unit except Centimeter.
					units.Remove( ProductUnit.Centimeter );
					break;

				case ProductCategory.Tile:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					break;

				case ProductCategory.Area:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					break;

				case ProductCategory.Linear:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					break;

				case ProductCategory.Count:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Each ) );
					break;

				case ProductCategory.Volume:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Volume ) );
					break;

				// None and General accept area, length, each and volume units alike.
				case ProductCategory.None:
				case ProductCategory.General:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Each ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Volume ) );
					break;
			}
			return units;
		}

		public static IList<ProductUnit> GetPossibleAddonUnits( ProductCategory pc )
		{
			// Uses the same caching scheme as GetPossibleUnits, but keeps a separate table of the
			// units an addon may use on a product of the given category.
			lock( _possibleAddonUnits )
			{
				IList<ProductUnit> dstList;
				if( _possibleAddonUnits.TryGetValue( pc, out dstList ) && null != dstList ) return dstList;

				IList<ProductUnit> srcList = new List<ProductUnit>( ProductTypeExt.GetPossibleAddonUnitsImpl( pc ) ).AsReadOnly();
				_possibleAddonUnits[pc] = srcList;
				return srcList;
			}
		}

		/// <summary>
		/// TilePattern addons use volume or length units. General, None and any category without a
		/// case allow none.
		/// </summary>
		private static IList<ProductUnit> GetPossibleAddonUnitsImpl( ProductCategory pc )
		{
			var units = new List<ProductUnit>();
			switch( pc )
			{
				case ProductCategory.TilePattern:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Volume ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					break;
				
				case ProductCategory.Roll:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Each ) );
					break;

				case ProductCategory.Tile:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Each ) );
					break;

				case ProductCategory.Area:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Area ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Each ) );
					break;

				case ProductCategory.Linear:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Length ) );
					break;

				case ProductCategory.Count:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Each ) );
					break;

				case ProductCategory.Volume:
					units.AddRange( ProductBase.GetProductUnits( ProductUnitType.Volume ) );
					break;

				case ProductCategory.General:
					break;
			}
			return units;
		}

		public static IList<AddonMethod> GetAddonMethods( ProductCategory pc, ProductUnit addonUnit )
		{
			// The unit is reduced to its unit type, so all units of one type share one cached
			// result.
			ProductUnitType addonUnitType = ProductBase.GetUnitType( addonUnit );
			return GetAddonMethods( pc, addonUnitType );
		}

		public static IList<AddonMethod> GetAddonMethods( ProductCategory pc, ProductUnitType addonUnitType )
		{
			// The category goes in the upper 32 bits and the unit type in the lower 32. The uint
			// cast stops a negative unit type from sign-extending over the category bits. For
			// example, category 2 with unit type 3 gives 0x0000000200000003.
			long key = ((long)pc << 32) | (uint)addonUnitType;

			lock( _addonMethods )
			{
				IList<AddonMethod> dstList;
				// Only a stored non-null list counts as a cache hit; otherwise the list is built
				// and stored under the same lock.
				if( _addonMethods.TryGetValue( key, out dstList ) && null != dstList ) return dstList;

				IList<AddonMethod> srcList = new List<AddonMethod>( ProductTypeExt.GetAddonMethodsInner( pc, addonUnitType ) ).AsReadOnly();
				_addonMethods[key] = srcList;
				return srcList;
			}
		}

		private static IList<AddonMethod> GetAddonMethodsInner( ProductCategory pc, ProductUnitType addonUnitType )
		{
			// Any pair without a matching case falls through to the empty array, for example a
			// Linear product with an Area addon unit.
			switch( pc )
			{
				case ProductCategory.TilePattern:
					switch( addonUnitType )
					{
						case ProductUnitType.Length:
						case ProductUnitType.Volume:
							return new AddonMethod[] { AddonMethod.Grout };
					}
					break;
				
				case ProductCategory.Roll:
					switch( addonUnitType )
					{
						case ProductUnitType.Area:
							// FloorArea is offered for Roll and Area products but not for Tile.
							return new AddonMethod[] { AddonMethod.ShapeQty, AddonMethod.ProductUsage, AddonMethod.FloorArea };
						case ProductUnitType.Length:
							// SeamLen is offered only for Roll products.
							return new AddonMethod[] { AddonMethod.BasePerimeter, AddonMethod.SeamLen };
						case ProductUnitType.Each:
							return new AddonMethod[] { AddonMethod.AllCornerCnt, AddonMethod.InsideCornerCnt, AddonMethod.OutsideCornerCnt };
					}
					break;

				case ProductCategory.Tile:
					switch( addonUnitType )
					{
						case ProductUnitType.Area:
							return new AddonMethod[] { AddonMethod.ShapeQty, AddonMethod.ProductUsage };

						case ProductUnitType.Length:
							return new AddonMethod[] { AddonMethod.BasePerimeter };

						case ProductUnitType.Each:
							return new AddonMethod[] { AddonMethod.AllCornerCnt, AddonMethod.InsideCornerCnt, AddonMethod.OutsideCornerCnt };
					}
					break;

				case ProductCategory.Area:
					switch( addonUnitType )
					{
						case ProductUnitType.Area:
							return new AddonMethod[] { AddonMethod.ShapeQty, AddonMethod.ProductUsage, AddonMethod.FloorArea };

						case ProductUnitType.Length:
							return new AddonMethod[] { AddonMethod.BasePerimeter };

						case ProductUnitType.Each:
							return new AddonMethod[] { AddonMethod.AllCornerCnt, AddonMethod.InsideCornerCnt, AddonMethod.OutsideCornerCnt };
					}
					break;

				case ProductCategory.Linear:
					switch( addonUnitType )
					{
						case ProductUnitType.Length:
							return new AddonMethod[] { AddonMethod.ShapeQty, AddonMethod.ProductUsage };
					}
					break;

				case ProductCategory.Count:
					switch( addonUnitType )
					{
						case ProductUnitType.Each:
							return new AddonMethod[] { AddonMethod.ShapeQty, AddonMethod.ProductUsage };
					}
					break;

				case ProductCategory.Volume:
					switch( addonUnitType )
					{
						case ProductUnitType.Volume:
							return new AddonMethod[] { AddonMethod.ShapeQty, AddonMethod.ProductUsage };
					}
					break;

				case ProductCategory.General:
					break;
			}

			return new AddonMethod[0];
		}

		public static bool IsTypeDirectionSensitive( ProductType prodType )
		{
			// TileRegular2 and TileRegular3 fall through to false, as do all types without a case.
			switch( prodType )
			{
				case ProductType.None:
					return false;

				case ProductType.CarpetRoll:
				case ProductType.VinylRoll:
				case ProductType.WallPaper:
				case ProductType.CarpetTile:
				case ProductType.VinylTile:
				case ProductType.Tile:
				case ProductType.Laminate:
				case ProductType.Hardwood:
				case ProductType.TilePattern:
					return true;

				case ProductType.TileRegular2:
				case ProductType.TileRegular3:
					break;
			}
			return false;
		}

		internal static AssignType GetAssignType( ProductType prodType )
		{
			// Grout, Labor, Freight and any type without a case get AssignType.None.
			switch( prodType )
			{
				case ProductType.CarpetRoll:
				case ProductType.VinylRoll:
				case ProductType.WallPaper:
				case ProductType.CarpetTile:
				case ProductType.VinylTile:
				case ProductType.Tile:
				case ProductType.Laminate:
				case ProductType.Hardwood:
				case ProductType.Concrete:
				case ProductType.Paint:
				case ProductType.AreaSurface:
				case ProductType.AreaUnderlay:
				case ProductType.TilePattern:
				case ProductType.AreaAdhesive:
					return AssignType.Area;

				case ProductType.Transition:
				case ProductType.Bullnose:
				case ProductType.Trim:
				case ProductType.WallBase:
					return AssignType.Linear;

				case ProductType.LinearRegular:
					return AssignType.Linear;

				case ProductType.Count:
					return AssignType.Count;

				case ProductType.Grout:
				case ProductType.Labor:
				case ProductType.Freight:
					return AssignType.None;
			}

			return AssignType.None;
		}

		public static bool IsAlias( ProductType lhs, ProductType rhs )
		{
			// GetCategory runs on both types whenever the two addon checks agree, so a type that
			// GetCategory lacks a case for can make this method throw.
			if( CanBeAddon(lhs) != CanBeAddon(rhs) ) return false;
			if( CanHaveAddon(lhs) != CanHaveAddon(rhs) ) return false;
			if( GetCategory(lhs) != GetCategory(rhs) ) return false;
			if( IsTypeDirectionSensitive(lhs) != IsTypeDirectionSensitive(rhs) ) return false;
			if( GetAssignType(lhs) != GetAssignType(rhs) ) return false;
			// The final check compares what the product factory reports for each type, in addition
			// to the five classifications above.
			if( ProductFactory.Instance.GetProductType(lhs) != ProductFactory.Instance.GetProductType(rhs) ) return false;
			return true;
		}
	}
}
