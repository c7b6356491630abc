/*
 * Creates products, tile patterns, images and product databases, and can be replaced as a whole
 * through the static Instance so a subclass can override any of its virtual creators. Product
 * creation maps a ProductType to its system ProductTypeExt, maps that to a concrete class, then
 * invokes that class's one-parameter constructor by reflection and resets the product's size. Tile
 * pattern creation builds the tile units, takes the first tiling the pattern reports and returns
 * null when there is none or the result is invalid.
 */
using System;
using Gartatec.GeometryLib;
using System.Reflection;

namespace Gartatec.Production
{
	public class ProductFactory
	{
		protected ProductFactory()
		{
		}

		public static ProductFactory Instance
		{
			get{ return _instance; }
			// Null assignments are ignored, so Instance keeps the last non-null factory, starting
			// with the one built by the static initializer.
			set { if(value!=null) _instance = value; }
		}

		public virtual IProduct CreateProduct(ProductType type)
		{
			return CreateProduct(ProductDatabase.GetSystemTypeExt(type));
		}

		public virtual Type GetProductType(ProductType type)
		{
			switch(type)
			{
				case ProductType.CarpetRoll:
				case ProductType.VinylRoll:
				case ProductType.WallPaper:
					return typeof(RollProduct);
					
				case ProductType.CarpetTile:
				case ProductType.VinylTile:
				case ProductType.Tile:
					return typeof(TileProduct);
					
				case ProductType.Laminate:
				case ProductType.Hardwood:
					return typeof(PlankProduct);
					
				case ProductType.Concrete:
				case ProductType.Paint:
				case ProductType.AreaSurface:
				case ProductType.AreaUnderlay:
				case ProductType.AreaAdhesive:
					return typeof(AreaProduct);

				case ProductType.Transition:
				case ProductType.Bullnose:
				case ProductType.Trim:
				case ProductType.WallBase:
				case ProductType.LinearRegular:
					return typeof(LinearProduct);

				case ProductType.Count:
					return typeof(CountProduct);

				case ProductType.Grout:
					return typeof(VolumeProduct);

				case ProductType.Labor:
				case ProductType.Freight:
					return typeof(GeneralProduct);

				// Any unlisted ProductType throws here, which makes both CreateProduct overloads
				// fail for it.
				default:
					throw new ProductException("Invalid product type ("
						+ type.ToString() + ") to create product.");
			}
		}

		public virtual IProduct CreateProduct(ProductTypeExt typeExt)
		{
			Type t = GetProductType(typeExt.ProdType);

			// Find constructor with parameter ProductTypeExt
			ConstructorInfo cfInfo = null;
			// NonPublic is included because constructors such as PlankProduct's ProductTypeExt
			// constructor are internal; the first one-parameter constructor whose parameter type
			// accepts a ProductTypeExt is used.
			ConstructorInfo[] cfInfos = t.GetConstructors(
				BindingFlags.Public | BindingFlags.NonPublic
				| BindingFlags.Instance);
			for(int i=0; cfInfos!=null && i<cfInfos.Length; i++)
			{
				ConstructorInfo cf = cfInfos[i];
				ParameterInfo[] pInfos = cf.GetParameters();
				if(pInfos.Length==1
					&& pInfos[0].ParameterType.IsAssignableFrom(typeof(ProductTypeExt)))
				{
					cfInfo = cf;
					break;
				}
			}
			if(null == cfInfo)
				throw new Exception(t.Name + " should have a constructor with parameter ProductTypeExt");

			IProduct ret = cfInfo.Invoke(new object[] { typeExt }) as IProduct;

			// Applies the type's default sizes after construction, e.g. plank sizes chosen by the
			// current measure system.
			ret.ResetSize();

			return ret;
		}

		public virtual IProductImage CreateProductImage(string path, string uri, string desc)
		{
			return new ProductImage(path, uri, desc);
		}

		public virtual IProductDatabase CreateProductDatabase()
		{
			ProductDatabase pdb = new ProductDatabase();
			OnProductDBCreated(pdb);
			return pdb;
		}

		public virtual ITilePattern CreateTilePattern(ITileProduct tile, double grout)
		{
			if(tile == null)
				return null;

			TilePattern tp = new TilePattern();

			// Triangles get a second copy rotated by Angle.Left about the tile's
			// bounding-rectangle center and shifted right by half the edge length, e.g. 50 for an
			// edge of 100.
			if(tile.PolyType == TilePolyType.RegularTriangle)
			{
				TileUnit unit = new TileUnit(tile);
				tp.TileUnits.Add(unit);

				unit = new TileUnit(tile);
				unit.RotateAt(tile.TilePolygon.BoundingRect.Center, Angle.Left);
				unit.Offset(new Vector2d(tile.EdgeLength/2,0));
				tp.TileUnits.Add(unit);
			}
			else
			{
				TileUnit unit = new TileUnit(tile);
				tp.TileUnits.Add(unit);
			}
			// Negative grout widths are taken as their magnitude, so -2 and 2 give the same
			// pattern.
			tp.GroutWidth = Math.Abs(grout);
			
			var tilings = tp.GetAllTiling(false);

			// get the first tiling pattern
			if(tilings.Count == 0)
				return null;

			tp.SetVectors(tilings[0].Key, tilings[0].Value);
			
			if(!tp.IsValid)
				return null;

			// Requires the localization function to be set, otherwise GetLocalization throws; if
			// the function returns null for "Tiling", the name becomes "Tiling-" followed by the
			// tile's FepID.
			tp.FepID = ProductLocalization.GetLocalization("Tiling", "Tiling") + "-" + tile.FepID;
			tp.DisplayColor = tile.DisplayColor;
			tp.HatchStyle = tile.HatchStyle;

			return tp;
		}

		public virtual bool CanCreatePattern(ITileProduct tile)
		{
			if(tile == null)
				return false;

			// Circles and both octagon types are accepted without building a pattern, dodecagons
			// are refused, and other shapes are tried with zero grout.
			switch(tile.PolyType)
			{
				case TilePolyType.Circle:
				case TilePolyType.RegularOctagon:
				case TilePolyType.IrregularOctagon:
					return true;

				case TilePolyType.RegularDodecagon:
					return false;

				default:
					ITilePattern tp = CreateTilePattern(tile, 0);
					return (tp != null);
			}
		}

		public virtual ITilePattern CreateTilePattern()
		{
			return new TilePattern();
		}

		public virtual ITileUnit CreateTileUnit(ITileProduct tile)
		{
			return new TileUnit(tile);
		}

		#region ProductDBCreated 事件

		private IEventHandlerMgr _ProductDBCreatedMgr = EventHandlerMgr.Create();

		public  event  System.EventHandler ProductDBCreated
		{
			add		{ _ProductDBCreatedMgr.AddHandler(value); }
			remove	{ _ProductDBCreatedMgr.RemoveHandler(value); }
		}

		protected
		void		OnProductDBCreated(IProductDatabase db)
		{
			// The database is passed as the sender; CreateProductDatabase raises this before
			// returning, so handlers see the new database before the caller does.
			_ProductDBCreatedMgr.DeliverEvent(db, EventArgs.Empty);
		}

		#endregion
		
		public virtual void ReloadSysTypeName()
		{
			foreach(ProductTypeExt pte in ProductDatabase.SystemTypeExts)
				pte.ReloadTypeName();
		}
		
		private static ProductFactory _instance = new ProductFactory();
	}
}
