/*
 * Estimates a product combo whose own quantity strings are empty and whose estimate runs only when
 * the product has addons. When Product is a tile pattern, grout usage depends on the grout
 * product. A volume grout product gets the pattern's uncovered share times its thickness, and a
 * length grout product gets the joint length summed tile by tile through GroutLengthCalcer. Addon
 * results are flagged when the pattern is not assignable.
 */
using System;
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using System.Xml;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("ProdComboResult", IsUnique = false, OnlyRefByOwner = true)]
	internal class ProdComboEstimateResult : EstimateResult
	{
		protected ProdComboEstimateResult()
		{
		}

		public ProdComboEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
			: base(ea, prod, isAddon)
		{
			var pc = prod as IProductCombo;
			if (pc == null)
				throw new ArgumentException();
		}

		public override string OriginalQtyString
		{
			get
			{
				return string.Empty;
			}
		}

		public override string UsageString
		{
			get
			{
				return string.Empty;
			}
		}

		public override string WasteRatioString
		{
			get
			{
				return string.Empty;
			}
		}

		protected override void DoEstimate(bool commandEnabled)
		{
			// Errors are cleared first. With no addons the base estimate is skipped, and Dirty is
			// cleared in both cases.
			Error = ResultError.None;
			LastErrorShape = string.Empty;

			if (Product.Addons.Count != 0)
				base.DoEstimate(commandEnabled);

			Dirty = false;
		}

		public override bool Dirty
		{
			get
			{
				// Without addons the result never reports dirty, which matches DoEstimate having
				// nothing to compute then.
				if (Product.Addons.Count == 0)
					return false;
				else
					return base.Dirty;
			}
			set
			{
				base.Dirty = value;
			}
		}
		public override double GroutVolume
		{
			get { return _groutVolume; }
			set { _groutVolume = value; }
		}

		public override string GroutVolumeString
		{
			get { return Measure.VolumeToString(_groutVolume); }
		}

		protected override double GetGroutUsage(IAssignment ag, double orginalShapeQty)
		{
			ITilePattern tp = Product as ITilePattern;
			// Returns 0 when Product is not a tile pattern, or when its grout product is missing
			// or measured neither by volume nor by length.
			if (tp == null)
				return 0;
			IProduct groutProd = tp.GroutProduct;
			if ((groutProd == null) || (groutProd.UnitType != ProductUnitType.Volume && groutProd.UnitType != ProductUnitType.Length))
				return 0;
			else if (groutProd.UnitType == ProductUnitType.Volume)
			{
				return GetGroutVolume(tp, orginalShapeQty);
			}
			else if (groutProd.UnitType == ProductUnitType.Length)
			{
				return GetGroutLength(tp, ag);
			}
			else
			{
				return 0;
			}
		}

		private double GetGroutVolume(ITilePattern tp, double orginalShapeQty)
		{
			// A random-plank pattern, a zero grout width or a missing pattern polygon yields no
			// grout volume.
			if (tp == null
				|| tp.IsRandomPlank
				|| GeoMath.AreGeoEqual(tp.GroutWidth, 0)
				|| tp.PatternPolygon == null)
				return 0.0;

			var patternArea = tp.PatternPolygon.SignedArea;
			double unitsArea = 0.0;
			for (int i = 0; i < tp.TileUnits.Count; ++i)
			{
				var tu = tp.TileUnits[i];
				unitsArea += tu.TileUnitPolygon.SignedArea;
			}

			var thickness = tp == null ? 0 : tp.Thickness;
			// The uncovered fraction of the pattern times its thickness gives grout per unit of
			// shape quantity. For example, pattern area 100, tile units 90 and thickness 0.01 give
			// 0.001, and a shape quantity of 50 then gives 0.05.
			var groutVolPerCU = (patternArea - unitsArea) * thickness / patternArea;

			return orginalShapeQty * groutVolPerCU;
		}

		private class GroutLengthCalcer : ITileEnumerator
		{
			public GroutLengthCalcer(IPlanRegion pr)
			{
				_pr = pr;
			}

			public double Length
			{
				get
				{
					return _len;
				}
			}

			/// <summary>
			/// Half the grouted perimeter of each tile unit is cached, because the same unit recurs
			/// throughout the traversal.
			/// </summary>
			private double GetUnitLength(ITileUnit tu)
			{
				double ret;
				if (_dictLen.TryGetValue(tu, out ret))
					return ret;

				ret = tu.GroutedPolygon.Perimeter / 2;
				_dictLen[tu] = ret;
				return ret;
			}

			public bool Skip(int tileUnitIndex)
			{
				return false;
			}

			public bool EnumrateTile(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile)
			{
				// A null rgnTile counts the whole tile unit. Otherwise the clipped tile's lines
				// are summed, skipping lines whose Data is the plan region, so that the region
				// boundary adds no grout.
				if (rgnTile == null)
				{
					_len += GetUnitLength(tu);
				}
				else
				{
					var groutLen = 0.0;
					foreach (var ln in rgnTile.PolyLines)
					{
						if (_pr != null && ln.Data == _pr)
							continue;

						groutLen += ln.Length;
					}

					// Halved so that a joint shared by two adjacent tiles counts once.
					_len += groutLen / 2;
				}

				return false;
			}

			private IPlanRegion _pr;
			private double _len = 0;
			private Dictionary<ITileUnit, double> _dictLen = new Dictionary<ITileUnit, double>();
		}

		private double GetGroutLength(ITilePattern tp, IAssignment ag)
		{
			// Only an IPlanRegion surfaced with this same pattern is measured; any other shape
			// gets 0.
			var shape = ag.AssignShape as IPlanRegion;
			if (shape == null || shape.SurfaceProduct != tp)
				return 0;

			var calcer = new GroutLengthCalcer(shape);
			TilePatternEstimate.TraverseTiles(ag, calcer);

			return calcer.Length;
		}

		protected override bool CalculateAddon(IAssignment ag, double shapeQty, double usage, double basePeri, double seamLength, double groutVolume, IProductAddon addon, IEstimateResult addonEr)
		{
			ITilePattern tp = Product as ITilePattern;
			// The error is recorded on the addon result, but the base calculation still runs
			// afterwards.
			if (tp != null && !tp.IsAssignable)
			{
				addonEr.Error |= ResultError.InvalidTilePattern;
				addonEr.LastErrorShape = GetErrorShapeName(ag.AssignShape);
			}

			return base.CalculateAddon(ag, shapeQty, usage, basePeri, seamLength, groutVolume, addon, addonEr);
		}

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			// A missing attribute reads as 0.0.
			_groutVolume = XmlToolkit.GetDoubleAttribute(xmlEle, "groutVolume", 0.0);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlToolkit.SetAttribute(xmlEle, "groutVolume", _groutVolume);
		}

		private double _groutVolume;
	}
}
