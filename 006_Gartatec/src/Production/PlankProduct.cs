/*
 * Models a rectangular plank tile whose calculation method is fixed to WasteAddon and whose
 * default width, length and thickness depend on the current measure system. Each constructor and
 * ResetSize set the sizes through InitPlankSize and then rebuild the tile shape, so the shape
 * follows the sizes. XML reading accepts elements without a calcMethod attribute by mapping width,
 * maxLength and height onto the tile sizes; writing adds height, maxLength and minLength to the
 * base tile attributes.
 */
using System;
using Gartatec.Log;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Production
{
	[Xmlable("PlankProduct", IsUnique = true)]
	public class PlankProduct : TileProduct, IPlankProduct
	{
		/// <summary>
		/// InitPlankSize and ResetSize leave this alone; only the PreMinLength setter and the
		/// minLength XML attribute change it.
		/// </summary>
		protected PrecisionDouble _minLength
			= new PrecisionDouble(DEFAULT_LENGTH / 2, 0);

		protected PlankProduct() : base(false)
		{
			InitPlankSize();

			UpdateTileShape();
		}

		internal PlankProduct(ProductTypeExt typeExt) :
			base(typeExt, false)
		{
			InitPlankSize();

			UpdateTileShape();
		}

		public override IProduct Clone()
		{
			PlankProduct ret = new PlankProduct();
			// Starts from the parameterless constructor's default sizes, then copies every
			// compared field from this product over them.
			ret.CopyDataFrom(this, ProdCompareType.All, false);
			return ret;
		}

		public override TileCalcMethod CalcMethod
		{
			get { return TileCalcMethod.WasteAddon; }
			// The assigned value is ignored, so a plank never holds another calculation method.
			set { base.CalcMethod = TileCalcMethod.WasteAddon; }
		}

		private void InitPlankSize()
		{
			_polyType = TilePolyType.Rectangle;

			if(Measure.CurrentSystem == MeasureSystem.Imperial)
			{
				_width		= new PrecisionDouble( 190.5, -1 );
				_length		= new PrecisionDouble( 1828.8000000000002, -1 );
				_thickness	= new PrecisionDouble(  19.049999999999997, 0 );
			}
			else
			{
				_width		= new PrecisionDouble( 200, -1 );
				_length		= new PrecisionDouble( 2000, -1 );
				_thickness	= new PrecisionDouble(   18, 0 );
			}
		}

		public override void ResetSize()
		{
			InitPlankSize();

			UpdateTileShape();
		}

		public override string SizeDesc
		{
			get
			{
				LengthUnit unit;
				if(Measure.CurrentSystem == MeasureSystem.Imperial)
					unit = LengthUnit.InchFraction;
				else
					unit = LengthUnit.Millimeter;

				// Only the width is described; length and thickness are left out of the text.
				return Measure.LengthToString(PreWidth, unit);
			}
		}

		[Obsolete]
		public double Height			{ get { return Thickness; } }
		[Obsolete]
		public PrecisionDouble PreHeight{ get { return PreThickness; } set { PreThickness = value; } }
		[Obsolete]
		public double MaxLength			{ get { return PreMaxLength.Value; } }
		[Obsolete]
		public PrecisionDouble PreMaxLength{ get { return PreLength; } set { PreLength = value; } }
		[Obsolete]
		public double MinLength			{ get { return PreMinLength.Value; } }
		[Obsolete]
		public PrecisionDouble PreMinLength{ get { return _minLength; }	set { _minLength = value; } }

		#region IXmlable Members
		protected override void FromXmlTile(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			TileCalcMethod? calcMethod =
				XmlToolkit.GetAttributeAsEnum<TileCalcMethod>(xmlEle, "calcMethod");

			// Without calcMethod the base reader is skipped, so the sizes come from width,
			// maxLength and height, each keeping its current value when the attribute is absent,
			// and the shape is rebuilt from them.
			if(calcMethod == null)
			{
				_calcMethod = TileCalcMethod.WasteAddon;
				_polyType = TilePolyType.Rectangle;

				PreWidth	= XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "width", PreWidth);
				PreLength	= XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "maxLength", PreLength);
				_thickness	= XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "height", _thickness);

				UpdateTileShape();
			}
			else
			{
				base.FromXmlTile(xmlEle, cnt);
			}

			// Read on both branches, after the sizes, with the current value kept when the
			// attribute is absent.
			_minLength = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "minLength", _minLength);
		}

		public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlProdToolkit.SetAttribute(xmlEle, "height", _thickness);
			XmlProdToolkit.SetAttribute(xmlEle, "maxLength", _length);
			XmlProdToolkit.SetAttribute(xmlEle, "minLength", _minLength);
		}
		#endregion
	}
}
