/*
 * Extension methods for products and shapes. They build a one-line price, unit and waste
 * description for a product, store or clear product texture images on disk, and list addon
 * candidates. They also find, remove or swap a product across a shape's assignments. GetDetailText
 * adds box names to the text that DoGetDetailText builds. When a ToolManager is passed, the unit
 * part comes from the host model's estimate rather than the product's unit description.
 * DeleteShapeProduct and ReplaceShapeProduct collect assignments the same way, and both end by
 * passing the product's FepID to ModelHelper.RemoveRedundantProduct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Gartatec.Droid.Firebase;
using Gartatec.Production;
using Gartatec.Fep.FepModel;
using Gartatec.Droid.Utils;
using Path = System.IO.Path;
using File = System.IO.File;
using Gartatec.Fep.Tools;
using Gartatec.Utilities;


namespace Gartatec.Fep.Model
{
    public static class ProductExtensions
    {
        /// <summary>
        /// A null product gives an empty string. Otherwise the box name is appended in parentheses
        /// for the product, and for a multi product also for its base product, so two can appear,
        /// e.g. "... (Box A) (Box B)".
        /// </summary>
        public static string GetDetailText(this IProduct product, Context context, ToolManager toolManager = null)
        {
            if (product == null) return string.Empty;

            string detail = DoGetDetailText(product, toolManager);

            if (product.SellByBox)
                detail += " (" + product.BoxName + ")";

            var coveringProduct = product as IMultiProduct;
            if (coveringProduct != null && coveringProduct.BaseProduct.SellByBox)
                detail += " (" + coveringProduct.BaseProduct.BoxName + ")";

            return detail;
        }

        private static string DoGetDetailText(IProduct product, ToolManager toolManager)
        {
            // Uses the box price when the product is sold by the box, formatted as currency for
            // the current culture.
            string price = (product.SellByBox ? product.BoxSalesPrice : product.SalesPrice).ToString("C");
            // With a tool manager, the unit text is the estimate usage string for this product;
            // without one, it is the product's unit description.
            string unit = toolManager == null ? ProductHelper.GetProductUnitDescription(product) : EstimateResultForProduct(toolManager, product);

            var coveringProduct = product as IMultiProduct;
            // For a multi product, price and unit come from the base product instead, which
            // overrides any estimate-based unit computed above.
            if (coveringProduct != null)
            {
                var productCovering = coveringProduct.BaseProduct;

                price = (productCovering.SellByBox ? productCovering.BoxSalesPrice : productCovering.SalesPrice).ToString("C");
                unit = ProductHelper.GetProductUnitDescription(productCovering);
            }

            // Roll products and products with zero waste get no waste part; otherwise the waste is
            // shown as a percent, e.g. a WasteAddon of 0.1 shows as about 10% in the culture's
            // percent format.
            if (product is IRollProduct || product.WasteAddon == 0)
                return price + "    " + unit;

            return price + "    " + unit + "    waste " + product.WasteAddon.ToString("P");
        }

        /// <summary>
        /// The host is cast with as, so it has to implement IModelToolHost for the model context to
        /// be reached; an empty string is returned when the estimate area has no result for the
        /// product.
        /// </summary>
        public static string EstimateResultForProduct(ToolManager toolManager, IProduct product)
        {
            var tileHost = toolManager.Host as IModelToolHost;
            var estimateResult = tileHost.ModelContext.GetEstimateArea().GetEstimateResult(product, false);
            return estimateResult == null ? string.Empty : estimateResult.UsageString;
        }

        /// <summary>
        /// A null texture just clears the texture path. Otherwise the bitmap is scaled to at most
        /// Max_Product_Image_Resolution and saved to a new cache path. The previous texture file is
        /// deleted only after that save and before the product's path is replaced.
        /// </summary>
        public static void SetTexture(this IProduct product, Context context, Bitmap texture)
        {
            string texturePath = null;
            if (texture != null)
            {
                int maxSize = ProductBase.Max_Product_Image_Resolution;
                var scaledTexture = BitmapHelper.Scale(texture, maxSize);
                texturePath = PathUtil.CreateProductTextureCachePath(context);
                BitmapHelper.SaveBitmapFile(scaledTexture, texturePath);
            }

            var existingTextureFile = ProductHelper.GetTexturePath(product);
            if (FileUtil.IsFileExist(existingTextureFile))
                FileUtil.DeleteFile(existingTextureFile);

            ProductHelper.SetTexturePath(product, texturePath);
        }

        /// <summary>
        /// Loads the file below the maximum size and goes through the bitmap overload, so the
        /// product ends up pointing at a new scaled copy in the cache, not at texturePath; if
        /// texturePath is the current texture, that file is deleted after the copy is saved.
        /// </summary>
        public static void SetTexture(this IProduct product, Context context, string texturePath)
        {
            int maxSize = ProductBase.Max_Product_Image_Resolution;
            var texture = BitmapHelper.FromFileLessThanSize(texturePath, maxSize);
            product.SetTexture(context, texture);
        }

	    /// <summary>
	    /// The result comes only from the context; the product does not affect it.
	    /// </summary>
	    public static string GetDirectory(this IProduct product, Context context)
	    {
		    return PathUtil.GetProductDirecotry(context);
	    }

		/// <summary>
		/// Filters the current database's products to addons this product accepts through
		/// CanBeMyAddon; the query is lazy, so the database is read when the result is enumerated.
		/// </summary>
		public static IEnumerable<IProduct> GetAvailableAddons(this IProduct product ,ProductDatabaseManager productDatabaseManager)
        {
            return productDatabaseManager.CurrentProductDatabase.Products.Where(p => p.IsAddon && product.CanBeMyAddon(p));
        }

        /// <summary>
        /// Only the first texture path is checked; if that file is missing, every path is cleared,
        /// and an empty list is left untouched.
        /// </summary>
        public static void RemoveInvalidTextruePath(this IProduct product)
        {
            if (product.TexturePaths.Count > 0)
            {
                var texturePath = product.TexturePaths[0];
                if (!File.Exists(texturePath))
                    product.TexturePaths.Clear();
            }
        }

		/// <summary>
		/// Walks the model's estimate areas in order and returns the roll product of the first roll
		/// estimate result found; null for a null model or product, or when no area has a roll
		/// result.
		/// </summary>
		public static IRollProduct GetRollEstimateProduct(this IFepModel model, IProduct product)
		{
			if (model == null || product == null) return null;

			foreach (var estArea in model.EstimateAreas)
			{
				var estimateResult = estArea.GetEstimateResult(product) as IRollEstimateResult;
				if (estimateResult != null)
					return estimateResult.RollProduct;
			}

			return null;
		}

		/// <summary>
		/// A tile product also counts as directly assigned when a tile pattern in the shape's
		/// assignment list contains it; otherwise any gathered assignment that directly contains
		/// the product decides.
		/// </summary>
		public static bool IsProductAssignedDirectly(this IShape shape, IProduct product)
		{
			var tileProduct = product as ITileProduct;
			if (tileProduct != null) // Keep backward compatible with legacy data that added the tilepattern instead of the tile product into the shapes.
			{
				var products = new List<IProduct>();
				FepShape.GetShapeProducts(shape, products, AssignedProductsType.AssignmentList, true);
				foreach (var p in products)
				{
					ITilePattern tilePattern = p as ITilePattern;
					if (tilePattern != null && tilePattern.TileProducts.Contains(tileProduct))
						return true;
				}
			}

			var assignments = new List<IAssignment>();
			FepShape.GetShapeAssignment(shape, assignments, true, product);

			return assignments.Any(a => a.ContainsDirectly(product));
		}

		/// <summary>
		/// Dependent means reached through an addon: a tile pattern whose tile products have this
		/// product as an addon, or an assignment whose products or tile pattern tile products have
		/// it as an addon.
		/// </summary>
		public static bool IsProductAssignedDependent(this IShape shape, IProduct product)
		{
			var tileProduct = product as ITileProduct;
			if (tileProduct != null) // Keep backward compatible with legacy data that added the tilepattern instead of the tile product into the shapes.
			{
				var products = new List<IProduct>();
				FepShape.GetShapeProducts(shape, products, AssignedProductsType.AssignmentList, true);
				foreach (var p in products)
				{
					ITilePattern tilePattern = p as ITilePattern;
					if (tilePattern != null)
					{
						if (tilePattern.TileProducts.Any(p1 => p1.HasAddon(tileProduct)))
							return true;
					}
				}
			}

			var assignments = new List<IAssignment>();
			FepShape.GetShapeAssignment(shape, assignments, true, product);

			return assignments.Any(a => IsAssignmentHasAddon(a, product));
		}

		/// <summary>
		/// Checks the assignment's own products first, then its tile pattern's tile products; no
		/// tile pattern and no match among the products gives false.
		/// </summary>
		private static bool IsAssignmentHasAddon(this IAssignment assignment, IProduct product)
		{
			if (assignment.Products.Any(p => p.HasAddon(product)))
				return true;
			var tilePattern = assignment.TilePattern;
			if (tilePattern == null) return false;
			return tilePattern.TileProducts.Any(p => p.HasAddon(product));
		}

		/// <summary>
		/// Both checks always run in full, and the result is true only when the product is both
		/// directly assigned and reached as an addon.
		/// </summary>
		public static bool IsProductAssignedDirectlyAndDependent(this IShape shape, IProduct product)
		{
			bool assignedDirectly = IsProductAssignedDirectly(shape, product);
			bool dependant = IsProductAssignedDependent(shape, product);
			return assignedDirectly && dependant;
		}

		/// <summary>
		/// Runs DeleteShapeProduct on each wall, so RemoveRedundantProduct is called once per wall.
		/// </summary>
		public static void DeleteWallProduct(this IPrism prism, IProduct product)
	    {
		    foreach (var wall in prism.Walls)
		    {
			    wall.DeleteShapeProduct(product);
		    }
	    }

		public static void DeleteShapeProduct(this IShape shape, IProduct product)
		{
			// The model is needed later for tile pattern cleanup and for the final redundancy
			// removal.
			var model = shape.Model as IFepModel;
			var assignments = new List<IAssignment>();
			FepShape.GetShapeAssignment(shape, assignments, true, product,
				a => product.IsAddon && !a.ContainsDirectly(product));

			var tileProduct = product as ITileProduct;
			if (tileProduct != null)
			{
				foreach (var item in assignments)
				{
					// ToList takes a snapshot of the matching tile patterns, so RemoveProduct can
					// change item.Products without breaking this enumeration.
					foreach (var p in item.Products.Where(item => (item is ITilePattern) && ((ITilePattern)item).TileProducts.Contains(tileProduct)).Cast<ITilePattern>().ToList())
					{
						item.RemoveProduct(p);
					}

					// After the patterns, the tile product itself is removed in case it was
					// assigned on its own.
					item.RemoveProduct(product);
				}

				// Model-wide tile patterns holding the product are removed only when the shape
				// passed in is the model itself.
				if (shape is IFepModel)
				{
					foreach (var pattern in model.TilePatterns)
					{
						if (pattern.TileProducts.Contains(product))
							model.RemoveTilePattern(pattern);
					}
				}
			}
			else
			{
				foreach (var assignment in assignments)
				{
					assignment.RemoveProduct(product);
				}
			}

			ModelHelper.RemoveRedundantProduct(model, product.FepID);
		}

		/// <summary>
		/// Follows the same flow as DeleteShapeProduct, but each affected assignment receives the
		/// replacement after the old product is removed; replaceProduct is first resolved through
		/// the model's GetProductForAssignment, so the assigned instance may differ from the
		/// argument.
		/// </summary>
		public static void ReplaceShapeProduct(this IShape shape, IProduct product, IProduct replaceProduct, IProductDatabase productDatabase)
		{
			var model = shape.Model as IFepModel;
			var assignments = new List<IAssignment>();
			FepShape.GetShapeAssignment(shape, assignments, true, product,
				a => product.IsAddon && !a.ContainsDirectly(product));

			replaceProduct = model.GetProductForAssignment(replaceProduct, productDatabase);

			var tileProduct = product as ITileProduct;
			if (tileProduct != null)
			{
				foreach (var item in assignments)
				{
					foreach (var p in item.Products.Where(item => (item is ITilePattern) && ((ITilePattern)item).TileProducts.Contains(tileProduct)).Cast<ITilePattern>().ToList())
					{
						item.RemoveProduct(p);
					}
					item.RemoveProduct(product);
					// Assign runs once per assignment, however many tile patterns were removed
					// from it.
					item.Assign(replaceProduct);
				}

				if (shape is IFepModel)
				{
					foreach (var pattern in model.TilePatterns)
					{
						if (pattern.TileProducts.Contains(product))
							model.RemoveTilePattern(pattern);
					}
				}
			}
			else
			{
				foreach (var assignment in assignments)
				{
					assignment.RemoveProduct(product);
					assignment.Assign(replaceProduct);
				}
			}

			ModelHelper.RemoveRedundantProduct(model, product.FepID);
		}

		/// <summary>
		/// Maps the product type to analytics content: Trim to TrimProduct, AreaAdhesive to
		/// Adhesive, and every other type to Product.
		/// </summary>
		public static FirebaseContent GetFirebaseContent(this IProduct product)
		{
			FirebaseContent content;
			switch (product.ProdTypeExt.ProdType)
			{
				case ProductType.Trim:
					content = FirebaseContent.TrimProduct;
					break;
				case ProductType.AreaAdhesive:
					content = FirebaseContent.Adhesive;
					break;
				default:
					content = FirebaseContent.Product;
					break;
			}

			return content;
		}
	}
}
