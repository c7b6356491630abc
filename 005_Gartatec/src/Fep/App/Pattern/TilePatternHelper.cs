/*
 * Static helpers for tile patterns. One tests whether two tile products are similar. Another
 * de-duplicates a pattern's tile units by their tile. The last two offer and format default grout
 * widths according to the current measurement system, converting them to logic units through
 * LengthConverter.
 */
using System;
using System.Collections.Generic;
using Gartatec.Production;
using System.Linq;
using Gartatec.Dimensions;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Fep.Converters;

namespace Gartatec.Fep.App.Pattern
{
	public class TilePatternHelper
	{
		class TileUnitComparer : IEqualityComparer<ITileUnit>
		{
			/// <summary>
			/// Shared instance; the comparer holds no state.
			/// </summary>
			public static TileUnitComparer Instance = new TileUnitComparer();

			/// <summary>
			/// Units count as duplicates when their Tile references compare equal with ==.
			/// GetHashCode hashes the same Tile, which keeps Distinct consistent.
			/// </summary>
			public bool Equals(ITileUnit x, ITileUnit y)
			{
				return x.Tile == y.Tile;
			}

			public int GetHashCode(ITileUnit obj)
			{
				return obj.Tile.GetHashCode();
			}
		}

		public static bool IsTileSimilar(ITileProduct tile1, ITileProduct tile2, double? ratio)
		{
			if (tile1.PolyType == TilePolyType.Rectangle && tile2.PolyType == TilePolyType.Rectangle)
			{
				// Sides are sorted into short and long, so orientation does not matter: 300x600
				// and 600x300 both give r = 0.5.
				var w1 = Math.Min(tile1.Width, tile1.Length);
				var l1 = Math.Max(tile1.Width, tile1.Length);
				var w2 = Math.Min(tile2.Width, tile2.Length);
				var l2 = Math.Max(tile2.Width, tile2.Length);
				var r1 = w1 / l1;
				var r2 = w2 / l2;

				// Without a ratio, only the aspect ratios must match. With one, tile1's short side
				// must also be ratio times tile2's. For example, 200x400 against 100x200 with
				// ratio 2 gives 200/100 = 2, which passes.
				if (!ratio.HasValue)
					return Math.Abs(r1 - r2) <= 1e-8;
				else
					return Math.Abs(r1 - r2) <= 1e-8 && Math.Abs(w1 / w2 - ratio.Value) <= 1e-8;
			}
			else
			{
				// Non-rectangular tiles use the polygon check instead; they count as similar
				// whenever it returns a ratio.
				return GeoApiPoly.GetSimilarityRatio(tile1.TilePolygon, tile2.TilePolygon, false, ratio).HasValue;
			}
		}


		/// <summary>
		/// 挑選出unique的瓷磚列表
		/// </summary>
		/// <param name="tilePattern"></param>
		/// <returns></returns>
		public static List<ITileUnit> GetDistinctTileUnits(ITilePattern tilePattern)
		{
			if (tilePattern == null)
				return null;
			// Distinct keeps the first unit seen for each tile, in the pattern's order.
			var list = tilePattern.TileUnits.Distinct(TileUnitComparer.Instance).ToList();
			return list;
		}

		public static List<double> CreateDefaultGroutWidths()
		{
			var inch = LengthConverter.LogicUnitPerInch;
			var mm = LengthConverter.LogicUnitPerMM;

			// Any system other than Metric gets sixteenths of an inch, from 0 to 4/16. Metric gets
			// 0 to 9.6 mm in 1.6 mm steps.
			if (Measure.CurrentSystem != MeasureSystem.Metric)
				return new List<double>() { 0, (1.0 / 16) * inch, (2.0 / 16) * inch, (3.0 / 16) * inch, (4.0 / 16) * inch };
			else
				return new List<double>() { 0, 1.6 * mm, 3.2 * mm, 4.8 * mm, 6.4 * mm, 8 * mm, 9.6 * mm };
		}

		public static string GroutWidthFormatter(double value)
		{
			if (Measure.CurrentSystem == MeasureSystem.Imperial)
				return Measure.LengthToString(value, LengthUnit.InchFraction);
			else
				return $"{value} MM";
		}
	}

}
