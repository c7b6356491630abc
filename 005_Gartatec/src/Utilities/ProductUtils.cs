/*
 * Turns product enums into short unit codes or localized labels, and builds title and legend
 * strings from a product's ID, sizes and usage. It also assigns one product to a list of rooms and
 * stairways inside a single command on the model's command manager, which is committed after all
 * shapes are handled. Duplicated or added products go into the current product database, which is
 * saved only when the add succeeds. Labels come from Android string resources through the given
 * Context, and enum values with no case fall back to their member name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Xmlable;


namespace Gartatec.Utilities
{
	public static class ProductUtils
	{
		/// <summary>
		/// These are tokens inside stored box names that FormatBoxName swaps for localized text.
		/// The roll key is tested first because it contains BoxName; testing BoxName first would
		/// turn Roll_BoxName into "Roll_" followed by the plain box text.
		/// </summary>
		private const string PRODUCT_BOX_NAME_KEY = "BoxName";
		private const string PRODUCT_ROLL_BOX_NAME_KEY = "Roll_BoxName";

		/// <summary>
		/// Returns short display codes, for example SquareFeet gives SF and CubicMeter gives M³.
		/// Any unit without a case returns its enum member name.
		/// </summary>
		public static string UnitToString(this ProductUnit unit)
		{
			switch(unit)
			{
				case ProductUnit.SquareFeet:
					return "SF";

				case ProductUnit.SquareYard:
					return "SY";

				case ProductUnit.LinearFeet:
					return "LF";

				case ProductUnit.Each:
					return "EA";

				case ProductUnit.Centimeter:
					return "CM";

				case ProductUnit.Meter:
					return "M";

				case ProductUnit.SquareMeter:
					return "SM";

				case ProductUnit.CubicMeter:
					return "M³";
					
				case ProductUnit.USGal:
					return "Gal";

				default:
					return unit.ToString();
			}
		}

		/// <summary>
		/// Asks the model which product to actually assign for the requested one, checked against
		/// the model's current product database. AssignProduct treats a null result as nothing to
		/// assign.
		/// </summary>
		public static IProduct GetProductToAssign(this IFepModel model, IProduct product)
		{
			IProductDatabase productDatabase = model.CurrentProductDatabase;
			return model.GetProductForAssignment(product, productDatabase);
		}

		/// <summary>
		/// A null list or an unresolved product returns before any command is started, so nothing
		/// is recorded.
		/// </summary>
		public static void AssignProduct(this IFepModel model, List<ILabelShape> list, IProduct product)
		{
			if(list == null)
				return;

			IProduct productToAssign = model.GetProductToAssign(product);
			if(productToAssign == null)
				return;

			// All shape changes are grouped under one command. The using block disposes the scope
			// when it exits, including when an exception skips Commit.
			using(CommandManagerDisposer disposer = model.Model.CommandMgr.Start(string.Empty, false, "AssignProduct"))
			{
				// The assignment kind is read from the requested product, not the resolved one.
				// Linear products set a room's wall base, and all others set its floor product;
				// stairways get the same call either way.
				if(product.AssignType == AssignType.Linear)
					AssignWallbase(productToAssign, list);
				else
					AssignFloorProduct(productToAssign, list);

				model.Model.CommandMgr.Commit();
			}
		}

		/// <summary>
		/// Rooms get the product as wall base, and stairways get the product directly. Shapes of
		/// any other type in the list are skipped.
		/// </summary>
		private static void AssignWallbase(IProduct product, List<ILabelShape> list)
		{
			foreach(ILabelShape labelShape in list)
			{
				if(labelShape.ShapeType == ShapeType.Room)
					RoomHelper.AssignWallbase((IRoom)labelShape, product);
				else if(labelShape.ShapeType == ShapeType.Stairway)
					StairwayHelper.AssignProduct((IStairway)labelShape, product);
			}
		}

		private static void AssignFloorProduct(IProduct product, List<ILabelShape> list)
		{
			foreach(ILabelShape labelShape in list)
			{
				if(labelShape.ShapeType == ShapeType.Room)
					RoomHelper.AssignFloorProduct((IRoom)labelShape, product);
				else if(labelShape.ShapeType == ShapeType.Stairway)
					StairwayHelper.AssignProduct((IStairway)labelShape, product);
			}
		}

		/// <summary>
		/// Appends a space and the localized copy word to the name. AllocateName then receives
		/// every FepID in the database to choose a final name against.
		/// </summary>
		public static string GetDuplicateProductName(Context context, IProductDatabase pdb, string productName)
		{
			string name = productName + " " + context.Resources.GetString(Resource.String.copy);
			IEnumerable<string> productNames = pdb.Products.Select(p => p.FepID);

			return name.AllocateName(productNames);
		}

		/// <summary>
		/// Saves the database only when AddProduct reports success; a rejected product triggers no
		/// save and returns false.
		/// </summary>
		public static bool AddProduct(ProductDatabaseManager productDatabaseManager, IProduct product)
		{
			IProductDatabase productDatabase = productDatabaseManager.CurrentProductDatabase;
			bool isAdd = productDatabase.AddProduct(product);
			if(isAdd)
				productDatabaseManager.Save(productDatabase);

			return isAdd;
		}

		/// <summary>
		/// Creates a new product from the system type extension for the source's product type and
		/// copies the source's data into it. It renames the copy with the copy suffix, then adds
		/// and saves it. Returns null when the database refuses the copy, and in that case the copy
		/// is not kept anywhere.
		/// </summary>
		public static IProduct DuplicateProduct(Context context, ProductDatabaseManager productDatabaseManager, IProduct product)
		{
			ProductTypeExt typeExt = ProductDatabase.GetSystemTypeExt(product.ProdTypeExt.ProdType);
			IProduct copy = ProductFactory.Instance.CreateProduct(typeExt);
			copy.CopyDataFrom(product, ProdCompareType.None, false);
			copy.FepID = GetDuplicateProductName(context, productDatabaseManager.CurrentProductDatabase, copy.FepID);

			if(AddProduct(productDatabaseManager, copy) == false)
				return null;

			return copy;
		}

		/// <summary>
		/// Null or empty input gives an empty string. Only the first key found is replaced (roll
		/// before plain), and names with neither key are returned unchanged.
		/// </summary>
		public static string FormatBoxName(Context context, string boxName)
		{
			if(string.IsNullOrEmpty(boxName))
				return string.Empty;

			if(boxName.Contains(PRODUCT_ROLL_BOX_NAME_KEY))
				return boxName.Replace(PRODUCT_ROLL_BOX_NAME_KEY, context.GetString(Resource.String.product_roll_box_name));

			if(boxName.Contains(PRODUCT_BOX_NAME_KEY))
				return boxName.Replace(PRODUCT_BOX_NAME_KEY, context.GetString(Resource.String.product_box_name));

			return boxName;
		}

		/// <summary>
		/// Sorts the list in place. List.Sort is not stable, so products that are equal on type and
		/// on case-insensitive ID may come out in either order.
		/// </summary>
		public static void SortProduct(this List<IProduct> list)
		{
			list.Sort(ProductsSort);
		}

		/// <summary>
		/// Orders by product type first and then by FepID ignoring case. For example, two products
		/// of the same type named "apple" and "Banana" sort apple first, even though ordinal
		/// case-sensitive order would put "Banana" first.
		/// </summary>
		private static int ProductsSort(IProduct productA, IProduct productB)
		{
			int compare = productA.ProdTypeExt.ProdType.CompareTo(productB.ProdTypeExt.ProdType);
			if(compare == 0)
				compare = string.Compare(productA.FepID, productB.FepID, StringComparison.OrdinalIgnoreCase);

			return compare;
		}

		/// <summary>
		/// Unlisted methods show the enum name.
		/// </summary>
		public static string FormatProductAddOnMethod(Context context, AddonMethod method)
		{
			string label = string.Empty;
			switch(method)
			{
				case AddonMethod.ShapeQty:
					label = context.GetString(Resource.String.product_add_on_method_shape_qty);
					break;

				case AddonMethod.ProductUsage:
					label = context.GetString(Resource.String.product_add_on_method_product_usage);
					break;

				case AddonMethod.SeamLen:
					label = context.GetString(Resource.String.product_add_on_method_seam_len);
					break;

				case AddonMethod.Grout:
					label = context.GetString(Resource.String.product_add_on_method_grout);
					break;

				case AddonMethod.BasePerimeter:
					label = context.GetString(Resource.String.product_add_on_method_base_perimeter);
					break;

				case AddonMethod.InsideCornerCnt:
					label = context.GetString(Resource.String.product_add_on_method_inside_corner_cnt);
					break;

				case AddonMethod.OutsideCornerCnt:
					label = context.GetString(Resource.String.product_add_on_method_outside_corner_cnt);
					break;

				case AddonMethod.AllCornerCnt:
					label = context.GetString(Resource.String.product_add_on_method_all_corner_cnt);
					break;

				case AddonMethod.FloorArea:
					label = context.GetString(Resource.String.product_add_on_method_floor_area);
					break;

				default:
					label = method.ToString();
					break;
			}

			return label;
		}

		public static void LoadDefaultTilePatterns(Context context, string assetPath)
		{
			// Runs only while the shared tile pattern set has no products, so once patterns exist,
			// repeated calls do nothing.
			if(FepShape.TilePatterns.Products.Count == 0)
			{
				// The asset is resolved to a file path and loaded into a temporary database, which
				// feeds the system template update. The file is deleted afterwards.
				string filePath = FileUtil.GetFileFromAssets(context, assetPath);
				IProductDatabase productDatabase = ProductFactory.Instance.CreateProductDatabase();
				XmlZip.Load(productDatabase, filePath);

				FepShape.TilePatterns.UpdateSysTilePatternTemplates(filePath, productDatabase);
				System.IO.File.Delete(filePath);
			}
		}

		public static string GetProductLegend(IProduct product)
		{
			// The legend is the title followed by the unit description, separated by one space.
			string productNameWithUse = ProductHelper.GetProductUnitDescription(product);
			string productName = GetProductTitle(product);

			return string.Format("{0} {1}", productName, productNameWithUse);
		}

		public static string GetProductLegendWithUsage(IEstimateArea estimateArea, IProduct product)
		{
			// When no estimate result comes back, the usage slot formats as empty, leaving the
			// title and unit description with a trailing space.
			IEstimateResult estimateResult = estimateArea.GetEstimateResult(product, false, false);
			string productName = GetProductTitle(product);
			string productNameWithUse = ProductHelper.GetProductUnitDescription(product);

			return string.Format("{0} {1} {2}", productName, productNameWithUse, estimateResult?.UsageString);
		}

		public static string GetProductLegendWithUsage(this IProduct product, List<IAssignment> assignments)
		{
			// A null total leaves the usage part empty. Otherwise the total is written as text in
			// the product's unit.
			double? usage = FepShape.GetTotalUsage(assignments, product);
			string productName = GetProductTitle(product);
			string productNameWithUse = ProductHelper.GetProductUnitDescription(product);
			string usageStr = string.Empty;
			if(usage != null)
				usageStr = ProductBase.UsageToUnitString(usage.Value, product, false);

			return string.Format("{0} {1} {2}", productName, productNameWithUse, usageStr);
		}

		/// <summary>
		/// Type checks run in order, so a product matching several interfaces gets the first match.
		/// Rolls show their width, plus horizontal×vertical repeat with no spaces when both repeats
		/// are nonzero. Linear and plank products show their width. Tiles show width, "×" and
		/// length, separated by spaces. Multi products show only their base product's ID, and any
		/// other product shows its own ID.
		/// </summary>
		public static string GetProductTitle(IProduct product)
		{
			if(product is IRollProduct rollProduct)
			{
				// Whether repeats exist is decided by HoriRepeat and VertRepeat, but the printed
				// values come from PreHoriRepeat and PreVertRepeat.
				if((rollProduct.HoriRepeat != 0) && (rollProduct.VertRepeat != 0))
					return string.Format("{0} {1} {2}×{3}", product.FepID, Measure.LengthToString(rollProduct.PreWidth),
						Measure.LengthToString(rollProduct.PreHoriRepeat), Measure.LengthToString(rollProduct.PreVertRepeat));
				else
					return string.Format("{0} {1}", product.FepID, Measure.LengthToString(rollProduct.PreWidth));
			}
			else if(product is ILinearProduct linearProduct)
			{
				return string.Format("{0} {1}", product.FepID, Measure.LengthToString(linearProduct.PreWidth));
			}
			else if(product is IPlankProduct plankProduct)
			{
				return string.Format("{0} {1}", product.FepID, Measure.LengthToString(plankProduct.PreWidth));
			}
			else if(product is ITileProduct tileproduct)
			{
				return string.Format("{0} {1} {2} {3}", product.FepID, Measure.LengthToString(tileproduct.PreWidth),
					"×", Measure.LengthToString(tileproduct.PreLength));
			}
			else if(product is IMultiProduct multiProduct)
				return multiProduct.BaseProduct.FepID;

			return product.FepID;
		}

		/// <summary>
		/// A null product gives an empty string instead of throwing; otherwise its product type is
		/// looked up in the overload below.
		/// </summary>
		public static string GetProductTypeLabel(this IProduct product, Context context)
		{
			if(product == null)
				return string.Empty;

			return GetProductTypeLabel(context, product.ProdTypeExt.ProdType);
		}

		/// <summary>
		/// Maps each listed product type to its resource string. Any type without a case, including
		/// values added to the enum later, returns its enum member name.
		/// </summary>
		public static string GetProductTypeLabel(Context context, ProductType type)
		{
			string label = string.Empty;
			switch(type)
			{
				case ProductType.None:
					label = context.GetString(Resource.String.product_type_none);
					break;

				case ProductType.CarpetRoll:
					label = context.GetString(Resource.String.product_type_carpet_roll);
					break;

				case ProductType.VinylRoll:
					label = context.GetString(Resource.String.product_type_vinyl_roll);
					break;

				case ProductType.WallPaper:
					label = context.GetString(Resource.String.product_type_wall_paper);
					break;

				case ProductType.CarpetTile:
					label = context.GetString(Resource.String.product_type_carpet_tile);
					break;

				case ProductType.VinylTile:
					label = context.GetString(Resource.String.product_type_vinyl_tile);
					break;

				case ProductType.Tile:
					label = context.GetString(Resource.String.product_type_tile);
					break;

				case ProductType.Laminate:
					label = context.GetString(Resource.String.product_type_laminate);
					break;

				case ProductType.Hardwood:
					label = context.GetString(Resource.String.product_type_hardwood);
					break;

				case ProductType.Concrete:
					label = context.GetString(Resource.String.product_type_concrete);
					break;

				case ProductType.Paint:
					label = context.GetString(Resource.String.product_type_paint);
					break;

				case ProductType.Grout:
					label = context.GetString(Resource.String.product_type_grout);
					break;

				case ProductType.AreaSurface:
					label = context.GetString(Resource.String.product_type_area_surface);
					break;

				case ProductType.AreaUnderlay:
					label = context.GetString(Resource.String.product_type_area_underlay);
					break;

				case ProductType.Transition:
					label = context.GetString(Resource.String.product_type_transition);
					break;

				case ProductType.Bullnose:
					label = context.GetString(Resource.String.product_type_bullnose);
					break;

				case ProductType.Trim:
					label = context.GetString(Resource.String.product_type_trim);
					break;

				case ProductType.WallBase:
					label = context.GetString(Resource.String.product_type_wall_base);
					break;

				case ProductType.LinearRegular:
					label = context.GetString(Resource.String.product_type_linear_regular);
					break;

				case ProductType.Count:
					label = context.GetString(Resource.String.product_type_count);
					break;

				case ProductType.TilePattern:
					label = context.GetString(Resource.String.product_type_tile_pattern);
					break;


				case ProductType.AreaAdhesive:
					label = context.GetString(Resource.String.product_type_area_adhesive);
					break;

				case ProductType.Labor:
					label = context.GetString(Resource.String.product_type_labor);
					break;

				case ProductType.Freight:
					label = context.GetString(Resource.String.product_type_freight);
					break;

				default:
					label = type.ToString();
					break;
			}

			return label;
		}

		/// <summary>
		/// Each listed calculation method maps to its resource string, and any other value returns
		/// its enum member name.
		/// </summary>
		public static string GetCalMethodLabel(Context context, TileCalcMethod tileCalcMethod)
		{
			switch(tileCalcMethod)
			{
				case TileCalcMethod.WasteAddon:
					return context.GetString(Resource.String.product_cal_method_waste_addon);

				case TileCalcMethod.HalfReuse:
					return context.GetString(Resource.String.product_cal_method_half_reuse);

				case TileCalcMethod.CutAndFit:
					return context.GetString(Resource.String.product_cal_method_cut_and_fit);

				case TileCalcMethod.NoReuse:
					return context.GetString(Resource.String.product_cal_method_no_reuse);

				default:
					return tileCalcMethod.ToString();
			}
		}
	}
}
