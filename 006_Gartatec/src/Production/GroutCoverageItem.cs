/*
 * Estimates how much grout one box of tiles needs from tile width, length, thickness, grout joint
 * width and the area a box covers, all held as PrecisionDouble values. Each setter drops
 * non-positive or unchanged values and, when it accepts one, raises a change for its own name and
 * for the derived VolumePerBox. Items are saved and loaded as XML attributes. The static
 * GetPreBoxUnitAmount averages a list of items and converts the result into a product unit.
 */
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

using Gartatec.Measurement;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Production
{
	[Xmlable ("GroutCoverageItem", IsUnique = false)]
	public class GroutCoverageItem : Xmlable.IXmlable, INotifyPropertyChanged
	{
		public GroutCoverageItem ()
		{
			// Imperial defaults are 6 in square tiles, 3/8 in thick, with 1/8 in joints, converted
			// to millimetres at 25.4 per inch; neither branch sets the area per box.
			if ( Measure.CurrentSystem == MeasureSystem.Imperial )
			{
				_tileWidth = new PrecisionDouble ( 6 * 25.4, LengthPrecision.Centimeter );
				_tileLength = _tileWidth;
				_tileThickness = new PrecisionDouble ( 0.375 * 25.4, LengthPrecision.Millimeter );
				_groutWidth = new PrecisionDouble ( 0.125 * 25.4, LengthPrecision.Millimeter );
			}
			else
			{
				_tileWidth = new PrecisionDouble ( 100, LengthPrecision.Centimeter );
				_tileLength = _tileWidth;
				_tileThickness = new PrecisionDouble ( 10, LengthPrecision.Centimeter );
				_groutWidth = new PrecisionDouble ( 3, LengthPrecision.Millimeter );
			}
		}
		/// <summary>
		/// Copies through the public getters, so no setter checks or notifications run.
		/// </summary>
		public GroutCoverageItem ( GroutCoverageItem rhs )
		{
			_tileWidth = rhs.TileWidth;
			_tileLength = rhs.TileLength;
			_tileThickness = rhs.TileThickness;
			_groutWidth = rhs.GroutWidth;
			_areaPerBox = rhs.AreaPreBox;
		}

		public PrecisionDouble TileWidth
		{
			get
			{
				return _tileWidth;
			}
			set
			{
				// GeoMath tolerance comparison, so zero, negative or near-zero values are ignored
				// rather than stored.
				if ( GeoMath.AreGeoLessOrEqual ( value.Value, 0 ) )
					return;
				if ( _tileWidth == value )
					return;

				_tileWidth = value;
				OnPropertyChanged ( "TileWidth" );
				OnPropertyChanged ( "VolumePerBox" );
			}
		}
		public PrecisionDouble TileLength
		{
			get
			{
				return _tileLength;
			}
			set
			{
				if ( GeoMath.AreGeoLessOrEqual ( value.Value, 0 ) )
					return;
				if ( _tileLength == value )
					return;

				_tileLength = value;
				OnPropertyChanged ( "TileLength" );
				OnPropertyChanged ( "VolumePerBox" );
			}
		}
		public PrecisionDouble TileThickness
		{
			get
			{
				return _tileThickness;
			}
			set
			{
				if ( GeoMath.AreGeoLessOrEqual ( value.Value, 0 ) )
					return;
				if ( _tileThickness == value )
					return;

				_tileThickness = value;
				OnPropertyChanged ( "TileThickness" );
				OnPropertyChanged ( "VolumePerBox" );
			}
		}
		public PrecisionDouble GroutWidth
		{
			get
			{
				return _groutWidth;
			}
			set
			{
				if ( GeoMath.AreGeoLessOrEqual ( value.Value, 0 ) )
					return;
				if ( _groutWidth == value )
					return;

				_groutWidth = value;
				OnPropertyChanged ( "GroutWidth" );
				OnPropertyChanged ( "VolumePerBox" );
			}
		}
		public PrecisionDouble AreaPreBox
		{
			get
			{
				return _areaPerBox;
			}
			set
			{
				if ( GeoMath.AreGeoLessOrEqual ( value.Value, 0 ) )
					return;
				if ( _areaPerBox == value )
					return;

				_areaPerBox = value;
				OnPropertyChanged ( "AreaPreBox" );
				OnPropertyChanged ( "VolumePerBox" );
			}
		}

		public PrecisionDouble VolumePerBox
		{
			get
			{
				// Joint share of a tile cell: for 300 x 300 tiles with 3 mm joints the cell is 303
				// x 303 = 91809 and the joint part is 1809, about 1.97 percent; with an area per
				// box of 1,000,000 and thickness 10 that gives about 197,000 cubic mm.
				double tileArea = TileWidth.Value * TileLength.Value;
				double groutArea = ( TileWidth.Value + GroutWidth.Value ) * ( TileLength.Value + GroutWidth.Value );
				double volume = ( groutArea - tileArea ) / groutArea * AreaPreBox.Value * TileThickness.Value;	// in cubic mm
				return new PrecisionDouble ( volume, VolumePrecision.CubicCentimeter );
			}
		}

		PrecisionDouble _tileWidth;
		PrecisionDouble _tileLength;
		PrecisionDouble _tileThickness;
		PrecisionDouble _groutWidth;
		PrecisionDouble _areaPerBox;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged ( string name )
		{
			if ( PropertyChanged != null )
				PropertyChanged ( this, new PropertyChangedEventArgs ( name ) );
		}

		public void FromXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			// Each attribute falls back to the current value when absent; fields are assigned
			// directly, so the setters' positive-value checks do not apply here.
			_tileWidth = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "tileWidth", _tileWidth );
			_tileLength = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "tileLength", _tileLength );
			_tileThickness = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "tileThickness", _tileThickness );
			_groutWidth = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "groutWidth", _groutWidth );
			_areaPerBox = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "areaPerBox", _areaPerBox );

			// A null property name tells INotifyPropertyChanged listeners that all properties may
			// have changed.
			OnPropertyChanged ( null );
		}
		public void ToXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			XmlProdToolkit.SetAttribute ( xmlEle, "tileWidth", _tileWidth );
			XmlProdToolkit.SetAttribute ( xmlEle, "tileLength", _tileLength );
			XmlProdToolkit.SetAttribute ( xmlEle, "tileThickness", _tileThickness );
			XmlProdToolkit.SetAttribute ( xmlEle, "groutWidth", _groutWidth );
			XmlProdToolkit.SetAttribute ( xmlEle, "areaPerBox", _areaPerBox );
		}
		public static PrecisionDouble GetPreBoxUnitAmount ( IList<GroutCoverageItem> items, ProductUnit pu )
		{
			// A null or empty list yields a default-constructed PrecisionDouble instead of
			// reaching the division by the count.
			if ( items == null || items.Count == 0 )
				return new PrecisionDouble ();

			double volume = 0.0;
			// Averages rather than sums the per-box volumes: two items of 200,000 and 100,000
			// cubic mm give 150,000.
			foreach ( GroutCoverageItem item in items )
				volume += item.VolumePerBox.Value;
			volume /= items.Count;

			// Divisors are cubic millimetres per unit: 3,785,410 per US gallon, 1,000,000 per
			// litre, and 1e9 per cubic metre for every other unit, so 197,040 cubic mm becomes
			// about 0.197 litre.
			switch ( pu )
			{
				case ProductUnit.USGal:
					volume /= ( 3785.41e+3 );	// cubic mm -> USGal
					break;
				case ProductUnit.Liter:
					volume /= 1e+6;	// cubic mm -> Liter
					break;
				default:
					volume /= 1e+9;	// cubic mm -> Cubic Meter
					break;
			}

			return new PrecisionDouble ( volume, 3 );
		}
	}
}
