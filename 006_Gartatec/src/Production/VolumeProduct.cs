/*
 * Volume-measured product, such as grout, sold in cubic meters or US gallons. For grout, the
 * amount per box comes from a list of coverage items instead of a stored value. Each item records
 * tile width, length and thickness, grout width and area per box. The list is copied item by item
 * whenever it is set or cloned and is exposed only through a wrapper view. AreCoverageItemsSame
 * compares two products' coverage lists.
 */
using System.Collections.Generic;
using System.Text;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Measurement;
using System.Xml;

namespace Gartatec.Production
{
	[Xmlable("VolumeProduct", IsUnique = true)]
	public class VolumeProduct: ProductBase, IVolumeProduct
	{
		List<GroutCoverageItem> _groutCoverageItems = new List<GroutCoverageItem>();
		IList<GroutCoverageItem> _readonlyGroutItems;

		/// <summary>
		/// Used by Clone, which fills every field through CopyDataFrom. It defaults to cubic meters
		/// without looking at the measure system.
		/// </summary>
		protected VolumeProduct()
		{
			_unit = ProductUnit.CubicMeter;
			_displayColor = 0xFF808080u;
			_readonlyGroutItems = new ListConverter<GroutCoverageItem, GroutCoverageItem>(_groutCoverageItems, true);
		}
		public VolumeProduct(ProductTypeExt typeExt)
			: base(typeExt)
		{
			_displayColor = 0xFF808080u;
			_readonlyGroutItems = new ListConverter<GroutCoverageItem, GroutCoverageItem>(_groutCoverageItems, true);

			MeasureSystem ms = Measure.CurrentSystem;
			// An unset measure system is treated as metric. Only imperial gives US gallons.
			if (ms == MeasureSystem.None) ms = MeasureSystem.Metric;
			_unit = ( ms == MeasureSystem.Imperial ) ? ProductUnit.USGal : ProductUnit.CubicMeter;
		}

		// IProduct Members
		public override IProduct Clone()
		{
			VolumeProduct prodClone = new VolumeProduct();
			prodClone.CopyDataFrom(this, ProdCompareType.All, false);

			return prodClone;
		}
		/// <summary>
		/// Deep-copies the coverage items only when the source is another VolumeProduct and not
		/// this one, then lets the base copy the shared product data.
		/// </summary>
		public override void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
		{
			VolumeProduct rhs = rhsI as VolumeProduct;
			if (rhs != null && rhs != this)
			{
				_groutCoverageItems.Clear();
				foreach (GroutCoverageItem item in rhs._groutCoverageItems)
					_groutCoverageItems.Add(new GroutCoverageItem(item));
			}

			base.CopyDataFrom(rhsI, pct, modifyInModel);
		}

		public override string Caption
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(_fepID);
				if (!string.IsNullOrEmpty(BoxName))
				{
					sb.Append(' ');
					sb.Append(BoxName);
				}
				return sb.ToString();
			}
		}

		#region IVolumeProd members

		public IList<GroutCoverageItem> GroutCoverageItems
		{
			get
			{
				return _readonlyGroutItems;
			}
		}
		/// <summary>
		/// A call that passes this product's own list or its view is ignored, because clearing
		/// _groutCoverageItems first would empty the source before it was copied. The three amount
		/// events are raised because grout amounts are derived from these items.
		/// </summary>
		public void SetGroutCoverageItems(IList<GroutCoverageItem> items)
		{
			if (items == null || items == _readonlyGroutItems || items == _groutCoverageItems)
				return;

			_groutCoverageItems.Clear();
			foreach (GroutCoverageItem item in items)
				_groutCoverageItems.Add(new GroutCoverageItem(item));

			OnPropertyChanged("PreBoxUnitAmount");
			OnPropertyChanged("BoxUnitAmount");
			OnPropertyChanged("BoxLogicalAmount");
		}
		#endregion

		#region Xmlable members
		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			XmlToolkit.FromChildElement(xmlEle, cnt, "groutCoverageItems", _groutCoverageItems);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlToolkit.ToChildElement(xmlEle, cnt, "groutCoverageItems", _groutCoverageItems);
		}
		#endregion

		/// <summary>
		/// For grout, the amount comes from the coverage items in the current unit, and setting it
		/// does nothing. Other volume products keep the base value.
		/// </summary>
		public override PrecisionDouble PreBoxUnitAmount
		{
			get
			{
				if (ProdTypeExt.ProdType == ProductType.Grout)
					return GroutCoverageItem.GetPreBoxUnitAmount(_groutCoverageItems, Unit);
				return base.PreBoxUnitAmount;
			}
			set
			{
				if (ProdTypeExt.ProdType == ProductType.Grout)
					return;
				base.PreBoxUnitAmount = value;
			}
		}

		#region internal members
		/// <summary>
		/// Two nulls count as equal. Non-grout products always match, since they have no coverage
		/// items to compare. For grout, items are compared pairwise in order with exact equality on
		/// all five values, so the same items in a different order count as different.
		/// </summary>
		internal static bool AreCoverageItemsSame(IVolumeProduct lhs, IVolumeProduct rhs)
		{
			if ((lhs == null) != (rhs == null))
				return false;
			else if (lhs == null)
				return true;

			if ((lhs.ProdTypeExt.ProdType == ProductType.Grout) != (rhs.ProdTypeExt.ProdType == ProductType.Grout))
				return false;
			else if (lhs.ProdTypeExt.ProdType != ProductType.Grout)
				return true;

			if (lhs.GroutCoverageItems.Count != rhs.GroutCoverageItems.Count)
				return false;

			for (int i = 0; i < lhs.GroutCoverageItems.Count; ++i)
			{
				GroutCoverageItem lhsCoverage = lhs.GroutCoverageItems[i];
				GroutCoverageItem rhsCoverage = rhs.GroutCoverageItems[i];

				if (lhsCoverage.TileWidth != rhsCoverage.TileWidth)
					return false;
				if (lhsCoverage.TileLength != rhsCoverage.TileLength)
					return false;
				if (lhsCoverage.TileThickness != rhsCoverage.TileThickness)
					return false;
				if (lhsCoverage.GroutWidth != rhsCoverage.GroutWidth)
					return false;
				if (lhsCoverage.AreaPreBox != rhsCoverage.AreaPreBox)
					return false;
			}
			return true;
		}
		#endregion internal members
	}
}
