/*
 * Extension helpers over products. They split lists by linear category, read and write the first
 * texture path, and build titles from sizes formatted by Measure. They also set default sizes for
 * some product types, map products to estimate types, turn units into short codes and check addon
 * assignments.
 */
namespace Gartatec.Production
{
  using System.Collections.Generic;
  using Fep.FepModel;
  using System.Linq;
  using Measurement;
  public static class ProductHelper
  {
    #region IEnumerable<IProduct> Extensions

    /// <summary>
    /// This and GetNonLinearProduct test == and != on the same category, so together they split the
    /// input into two new lists.
    /// </summary>
    public static List<IProduct> GetLinearProduct(this IEnumerable<IProduct> product)
    {
      return product.Where(p => p.ProdTypeExt.Category == ProductCategory.Linear).ToList(); 
    }

    public static List<IProduct> GetNonLinearProduct(this IEnumerable<IProduct> product)
    {
      return product.Where(p => p.ProdTypeExt.Category != ProductCategory.Linear).ToList();
    }

    #endregion IEnumerable<IProduct> Extensions

    /// <summary>
    /// The first entry of TexturePaths counts as the product's texture. An empty list gives an
    /// empty string.
    /// </summary>
    public static string GetTexturePath(this IProduct product)
    {
      if (product.TexturePaths.Count > 0)
      {
        return product.TexturePaths[0];
      }
      return string.Empty;
    }
    /// <summary>
    /// A null or empty path removes the first entry, so ["a","b"] with "" becomes ["b"] and "b"
    /// becomes the texture. A non-empty path replaces the first entry, or is added when the list is
    /// empty.
    /// </summary>
    public static void SetTexturePath(this IProduct product, string path)
    {
      if (product.TexturePaths.Count > 0)
      {
        if (string.IsNullOrEmpty(path))
        {
          product.TexturePaths.RemoveAt(0);
        }
        else
        {
          product.TexturePaths[0] = path;
        }
      }
      else if (!string.IsNullOrEmpty(path))
      {
        product.TexturePaths.Add(path);
      }

    }

    /// <summary>
    /// The type checks run in order, so a product implementing several interfaces takes the first
    /// match, with roll before plank, tile and multi. A roll with both repeats nonzero reads "width
    /// h×v id", and otherwise "width id". Tiles put no spaces around ×. A multi product uses only
    /// its base product's FepID.
    /// </summary>
    public static string DoGetProductTitle(this IProduct product)
    {
      if (product is IRollProduct)
      {
        var roll = product as IRollProduct;
        if (roll.HoriRepeat != 0 && roll.VertRepeat != 0)
        {
          return string.Format("{0} {1}×{2} {3}",
            Measure.LengthToString(roll.PreWidth),
            Measure.LengthToString(roll.PreHoriRepeat),
            Measure.LengthToString(roll.PreVertRepeat),
            product.FepID);
        }
        else
        {
          return string.Format("{0} {1}",
            Measure.LengthToString(roll.PreWidth),
            product.FepID);
        }
      }
      else if (product is IPlankProduct)
      {
        var plank = product as IPlankProduct;
        return string.Format("{0} {1}",
                  Measure.LengthToString(plank.PreWidth),
                  product.FepID);
      }
      else if (product is ITileProduct)
      {
        var tile = product as ITileProduct;
        return string.Format("{0}{1}{2} {3}",
          Measure.LengthToString(tile.PreWidth),
          "×",
          Measure.LengthToString(tile.PreLength),
          product.FepID);
      }
      else if (product is IMultiProduct)
      {
        var multi = (IMultiProduct)product;
        return multi.BaseProduct.FepID;
      }
      else if (product.ProdTypeExt.ProdType == ProductType.LinearRegular)
      {
        var linear = product as ILinearProduct;
        return string.Format("{0} {1}",
          Measure.LengthToString(linear.PreWidth),
          product.FepID);
      }

      return product.FepID;
    }

    /// <summary>
    /// Adds the addon count after two spaces. For example, title "X" with 2 addons gives "X  (*2)".
    /// </summary>
    public static string GetProductTitle(this IProduct product)
    {
      var title = product.DoGetProductTitle();
      if (product.Addons.Count > 0)
      {
        return string.Format("{0}  (*{1})", title, product.Addons.Count);
      }
      else
      {
        return title;
      }
    }

    public static string GetProductUnitDescription(this IProduct product)
    {
      return UnitToString(product.Unit);
    }

    /// <summary>
    /// Only the vinyl roll, carpet roll and tile types get default sizes, and others are left
    /// unchanged. The product must implement the interface matching its type, or the cast throws
    /// InvalidCastException.
    /// </summary>
    public static void InitializeProductSpecification(this IProduct product)
    {
      if (product.ProdTypeExt.ProdType == ProductType.VinylRoll)
      {
        ((IRollProduct)product).PreWidth = new PrecisionDouble(3657.6);
        ((IRollProduct)product).PreLength = new PrecisionDouble(45720);
      }
      else if (product.ProdTypeExt.ProdType == ProductType.CarpetRoll)
      {
        ((IRollProduct)product).PreWidth = new PrecisionDouble(1828.8);
        ((IRollProduct)product).PreLength = new PrecisionDouble(15240);
      }
      else if (product.ProdTypeExt.ProdType == ProductType.Tile)
      {
        ((ITileProduct)product).PreWidth = new PrecisionDouble(304.8);
        ((ITileProduct)product).PreLength = new PrecisionDouble(304.8);
      }
    }

    /// <summary>
    /// This function defines which estimating method to use to calculate the material quantity.
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    public static ProductEstimateType GetProductEstimateType(this IProduct product)
    {
      // The order decides products that implement more than one interface. For example, one that
      // is both roll and tile gets Sheet.
      if (product is IRollProduct)
      {
        return ProductEstimateType.Sheet;
      }
      else if (product is ITileProduct)
      {
        return ProductEstimateType.Tile;
      }
      else if (product is ILinearProduct)
      {
        return ProductEstimateType.Linear;
      }
      else if (product is IPlankProduct)
      {
        return ProductEstimateType.Hardwood;
      }
      return ProductEstimateType.Other;
    }

    /// <summary>
    /// Accepts a boxed value. Null or any non-ProductUnit gives an empty string.
    /// </summary>
    public static string UnitToString(object obj)
    {
      ProductUnit unit;
      if (!(obj is ProductUnit))
      {
        return string.Empty;
      }

      unit = (ProductUnit)obj;
      return UnitToString(unit);
    }

    public static string UnitToString(ProductUnit unit)
    {
      switch (unit)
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
          // Values not listed fall back to Enum.ToString, which gives the member name, or the
          // number if the value is not defined.
          return unit.ToString();
      }
    }
    /// <summary>
    /// Get the <see cref="ProductTypeExt"/> of products
    /// </summary>
    /// <param name="products"></param>
    /// <returns></returns>
    public static IEnumerable<ProductTypeExt> GetProductTypes(this IEnumerable<IProduct> products)
    {
      // Lazy query, so it runs again on each enumeration. Distinct uses ProductTypeExt's default
      // equality.
      return products.Select(p => p.ProdTypeExt).Distinct();
    }

    public static IEnumerable<IProduct> GetProducts(this IEnumerable<IProduct> products, ProductTypeExt type)
    {
      return products.Where(p => p.ProdTypeExt == type);
    }

    /// <summary>
    /// Get all possible units for this product to be sold by the end customer.
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    public static List<ProductUnit> GetPossibleUnit(this IProduct product)
    {
      // ToList copies the units, so changing the returned list leaves the product's collection
      // untouched.
      return product.CurMeasureSystemPossibleUnits.ToList();
    }

    /// <summary>
    /// True only for an addon that some assignment contains directly while another product in that
    /// same assignment also has it as an addon. Non-addons return false without scanning.
    /// </summary>
    public static bool ContainsDirectAndIndirectAssign(this IProduct product, IEnumerable<IAssignment> assignments)
    {
      if (!product.IsAddon)
      {
        return false;
      }

      foreach (var assign in assignments)
      {
        if (assign.ContainsDirectly(product))
        {
          if (assign.Products.Any(p => p.HasAddon(product)))
          {
            return true;
          }
        }
      }

      return false;
    }
  }
}
