/*
 * Models a product sold on rolls, holding roll width and length, optional smaller estimating width
 * and length, and pattern repeat and drop distances. Sizes are stored raw but read through getters
 * that lift values below fixed minimums up to those minimums. Estimating sizes that are zero or
 * out of range fall back to the full size, and margins are derived as size minus estimating size.
 * Defaults come from the current measurement system, while copying, comparison and XML persistence
 * handle the roll fields and defer to AreaProduct.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;	// for INotifyPropertyChanged
using System.Text;

using Gartatec.Measurement;
using Gartatec.Xmlable;

using Gartatec.GeometryLib;

namespace Gartatec.Production
{
	[Xmlable ("RollProduct", IsUnique = true)]
	public class RollProduct : AreaProduct, IRollProduct
	{
		protected RollProduct ()
		{
		}
        /// <summary>
        /// Carpet rolls switch to square yards when the unit's own measure system, or the current
        /// system if the unit reports none, is imperial.
        /// </summary>
        internal RollProduct ( ProductTypeExt typeExt ) : base (typeExt)
		{
			ResetRollSize ();
			_boxName = ProductLocalization.GetLocalization ("Roll_BoxName", "Roll");

			if ( _typeExt.ProdType == ProductType.CarpetRoll )
			{
				MeasureSystem ms = GetMeasureSystem ( Unit );
				ms = ( ms == MeasureSystem.None ) ? Measure.CurrentSystem : ms;

				if ( ms == MeasureSystem.Imperial )
				{
					_unit = ProductUnit.SquareYard;
					OnPropertyChanged ("Unit");
					OnPropertyChanged ("Caption");
				}
			}
		}
		/// <summary>
		/// Imperial defaults are 12 ft by 150 ft at 304.8 mm per foot (3657.6 by 45720), metric
		/// ones 4000 by 50000. All repeats and drops become zero, which turns HasPattern off, and
		/// the estimating width returns to its empty sentinel.
		/// </summary>
		protected void ResetRollSize ()
		{
			if ( Measure.CurrentSystem == MeasureSystem.Imperial )
			{
				_width = new PrecisionDouble ( 12 * 304.8, -1 );	// 12 ft in mm
				_estimatingWidth = s_emptyEstimatingWidth;
				_length = new PrecisionDouble ( 150 * 304.8, -1 );	// 150 ft in mm

				_horiRepeat = new PrecisionDouble ( 0, -1 );
				_horiDrop = new PrecisionDouble ( 0, -1 );
				_vertRepeat = new PrecisionDouble ( 0, -1 );
				_vertDrop = new PrecisionDouble ( 0, -1 );
			}
			else
			{
				_width = new PrecisionDouble ( 4000, -1 );
				_estimatingWidth = s_emptyEstimatingWidth;
				_length = new PrecisionDouble ( 50000, -1 );

				_horiRepeat = new PrecisionDouble ( 0, -1 );
				_horiDrop = new PrecisionDouble ( 0, -1 );
				_vertRepeat = new PrecisionDouble ( 0, -1 );
				_vertDrop = new PrecisionDouble ( 0, -1 );
			}
			OnPropertyChanged (null);
		}
		public override IProduct Clone ()
		{
			// The protected constructor skips the default-size and unit logic, so every field
			// comes from CopyDataFrom.
			RollProduct rp = new RollProduct ();
			rp.CopyDataFrom ( this, ProdCompareType.All, false );
			return rp;
		}
		public override void CopyDataFrom ( IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false )
		{
			RollProduct rhs = rhsI as RollProduct;
			// Roll fields are copied only from another RollProduct that is not this instance; the
			// base copy runs in every case.
			if ( rhs != null && rhs != this )
			{
				_width = rhs._width;
				_estimatingWidth = rhs._estimatingWidth;
				_length = rhs._length;
				_estimatingLength = rhs._estimatingLength;

				_horiRepeat = rhs._horiRepeat;
				_horiDrop = rhs._horiDrop;
				_vertRepeat = rhs._vertRepeat;
				_vertDrop = rhs._vertDrop;
			}
			base.CopyDataFrom ( rhsI, pct, modifyInModel );
		}
		public override void ResetSize ()
		{
			ResetRollSize ();
		}
		public override bool IsSameWith ( IProduct rhsI, ProdCompareType cmpt )
		{
			// Checks run from reference identity to the base comparison, then the runtime type,
			// then each stored roll field, compared raw rather than clamped.
			if ( (object)this == (object)rhsI ) return true;
			if ( !base.IsSameWith ( rhsI, cmpt ) ) return false;

			RollProduct rhs = rhsI as RollProduct;
			if ( rhs == null ) return false;
			if ( _width != rhs._width ) return false;
			if ( _estimatingWidth != rhs._estimatingWidth ) return false;
			if ( _length != rhs._length ) return false;
			if ( _estimatingLength != rhs._estimatingLength ) return false;

			if ( _horiRepeat != rhs._horiRepeat ) return false;
			if ( _horiDrop != rhs._horiDrop ) return false;
			if ( _vertRepeat != rhs._vertRepeat ) return false;
			if ( _vertDrop != rhs._vertDrop ) return false;

			return true;
		}

		public override string SizeDesc
		{
			get
			{
				// Without both repeats positive only the width is shown; otherwise the text is the
				// width followed by horizontal and vertical repeat in parentheses, joined by " x
				// ".
				if ( !HasPattern )
					return Measure.LengthToString ( _width );

				StringBuilder sb = new StringBuilder ();
				sb.Append ( Measure.LengthToString ( _width ) );
				sb.Append ( " (" );
				sb.Append ( Measure.LengthToString ( _horiRepeat ) );
				sb.Append ( " x " );
				sb.Append ( Measure.LengthToString ( _vertRepeat ) );
				sb.Append ( ")" );
				return sb.ToString ();
			}
		}
		public override double BoxLogicalAmount
		{
			get
			{
				// Uses the clamped Width and Length, so a stored width under the minimum counts as
				// the minimum.
				return Width * Length;
			}
		}
		public override PrecisionDouble PreBoxUnitAmount
		{
			get
			{
				// For length-type units only the length is divided by v, and the truncated base-10
				// logarithm of v is added to the length precision: v = 1000 with precision -1
				// gives length / 1000 at precision 2.
				double v = GetLogicalValuePerUnit ( Unit );	// m^2, m, l, etc.
				if ( GetUnitType ( Unit ) == ProductUnitType.Length )
				{
					return new PrecisionDouble ( Length / v, PreLength.Precision + (int)Math.Log10 ( v ) );
				}

				// Area units sum both precisions and log10 of v, capped at 2: if v were 1,000,000,
				// a 4000 by 50000 roll gives 200 at precision min(2, -1 - 1 + 6) = 2.
				int precision = PreLength.Precision + PreWidth.Precision + (int)Math.Log10 ( v );
				precision = Math.Min ( 2, precision );
				return new PrecisionDouble ( Width * Length / v, precision );
			}
			// Assignments are ignored; the amount is always derived from the roll size.
			set
			{
			}
		}
		/// <summary>
		/// A zero estimating size lies below the minimums, so the estimating getters treat it as
		/// unset and return the full size.
		/// </summary>
		static readonly PrecisionDouble s_emptyEstimatingWidth = new PrecisionDouble ( 0, LengthPrecision.Centimeter );
		static readonly PrecisionDouble s_emptyEstimatingLength = new PrecisionDouble ( 0, LengthPrecision.Centimeter );
		/// <summary>
		/// Lower bounds for width and length in the units of the stored sizes: smaller stored
		/// values read back as these, and smaller assigned values are rejected.
		/// </summary>
		static readonly PrecisionDouble s_minWidth = new PrecisionDouble ( 300, LengthPrecision.Millimeter );
		static readonly PrecisionDouble s_minLength = new PrecisionDouble ( 1000, LengthPrecision.Millimeter );

		public override string BoxName
		{
			get
			{
				return base.BoxName;
			}
			// The box name is set from localization in the constructor and in FromXml; assignments
			// are ignored.
			set
			{
			}
		}

		/// <summary>
		/// Overridden only to attach the estimation-affecting ProductProperty attribute; the base
		/// getter and setter do the work.
		/// </summary>
		[ProductProperty ( ProductChangeAffect.Estimation )]
		public override bool SellByBox
		{
			get
			{
				return base.SellByBox;
			}
			set
			{
				base.SellByBox = value;
			}
		}
		public double Width
		{
			get
			{
				return PreWidth.Value;
			}
		}

		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreWidth
		{
			get
			{
				if ( GeoMath.AreGeoLess ( _width.Value, s_minWidth.Value ) )
					return s_minWidth;
				return _width;
			}
			set
			{
				// Because the estimating getter compares against the stored width, a width change
				// also notifies the estimating width names.
				if ( GeoMath.AreGeoLess ( value.Value, s_minWidth.Value ) || _width == value )
					return;

				_width = value;
				OnPropertyChanged ("Caption");
				OnPropertyChanged ("SizeDesc");
				OnPropertyChanged ("Width");
				OnPropertyChanged ("PreWidth");
				OnPropertyChanged ("EstimatingWidth");
				OnPropertyChanged ("PreEstimatingWidth");
			}
		}
		public double EstimatingWidth
		{
			get
			{
				return PreEstimatingWidth.Value;
			}
		}
		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreEstimatingWidth
		{
			get
			{
				// The stored value is used only between the minimum and the stored width: with
				// width 4000, 3800 reads as 3800, while 0 or 4500 read as 4000.
				if ( GeoMath.AreGeoGreater ( _estimatingWidth.Value, _width.Value ) || GeoMath.AreGeoLess ( _estimatingWidth.Value, s_minWidth.Value ) )
					return PreWidth;
				return _estimatingWidth;
			}
			set
			{
				// Equality is checked against the raw stored value before any range check;
				// out-of-range input is replaced by the empty sentinel, which the getter turns
				// back into the full width.
				if ( _estimatingWidth == value )
					return;

				if ( GeoMath.AreGeoGreater ( value.Value, _width.Value ) || GeoMath.AreGeoLess ( value.Value, s_minWidth.Value ) )
					_estimatingWidth = s_emptyEstimatingWidth;
				else
					_estimatingWidth = value;

				OnPropertyChanged ("EstimatingWidth");
				OnPropertyChanged ("PreEstimatingWidth");
				OnPropertyChanged ("WidthMargin");
				OnPropertyChanged ("PreWidthMargin");
			}
		}
		public double WidthMargin
		{
			get
			{
				return PreWidthMargin.Value;
			}
		}
		public PrecisionDouble PreWidthMargin
		{
			get
			{
				// The margin is the stored width minus the effective estimating width, never below
				// zero, at the estimating precision.
				return GetMargin ( _width, PreEstimatingWidth );
			}
			set
			{
				// Goes through the PreEstimatingWidth setter so its range rules apply: margin 200
				// on width 4000 stores 3800, while margin 3800 leaves 200, below the 300 minimum,
				// so the sentinel is stored and the margin reads 0.
				PreEstimatingWidth = GetEstimatingSize ( _width, value );
			}
		}
		static PrecisionDouble GetMargin ( PrecisionDouble size, PrecisionDouble estSize )
		{
			double val = size.Value - estSize.Value;
			val = Math.Max ( val, 0 );
			return new PrecisionDouble ( val, estSize.Precision );
		}
		static PrecisionDouble GetEstimatingSize ( PrecisionDouble size, PrecisionDouble margin )
		{
			// Negative margins count as zero, so the resulting estimating size never exceeds the
			// size.
			double m = Math.Max ( margin.Value, 0 );
			double estSizeVal = size.Value - m;
			return new PrecisionDouble ( estSizeVal, margin.Precision );
		}

		public double Length
		{
			get
			{
				return PreLength.Value;
			}
		}

		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreLength
		{
			get
			{
				if ( GeoMath.AreGeoLess ( _length.Value, s_minLength.Value ) )
					return s_minLength;
				return _length;
			}
			set
			{
				if ( GeoMath.AreGeoLess ( value.Value, s_minLength.Value ) || _length == value )
					return;

				_length = value;
				OnPropertyChanged ("Caption");
				OnPropertyChanged ("SizeDesc");
				OnPropertyChanged ("Length");
				OnPropertyChanged ("PreLength");
				OnPropertyChanged ("EstimatingLength");
				OnPropertyChanged ("PreEstimatingLength");
			}
		}

		public double EstimatingLength
		{
			get
			{
				return PreEstimatingLength.Value;
			}
		}
		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreEstimatingLength
		{
			get
			{
				// Same fallback as the estimating width, bounded by the stored length and the 1000
				// minimum.
				if ( GeoMath.AreGeoGreater ( _estimatingLength.Value, _length.Value ) || GeoMath.AreGeoLess ( _estimatingLength.Value, s_minLength.Value ) )
					return PreLength;
				return _estimatingLength;
			}
			set
			{
				if ( _estimatingLength == value )
					return;

				if ( GeoMath.AreGeoGreater ( value.Value, _length.Value ) || GeoMath.AreGeoLess ( value.Value, s_minLength.Value ) )
					_estimatingLength = s_emptyEstimatingLength;
				else
					_estimatingLength = value;

				OnPropertyChanged ("EstimatingLength");
				OnPropertyChanged ("PreEstimatingLength");
				OnPropertyChanged ("LengthMargin");
				OnPropertyChanged ("PreLengthMargin");
			}
		}
		public double LengthMargin
		{
			get
			{
				return PreLengthMargin.Value;
			}
		}
		public PrecisionDouble PreLengthMargin
		{
			get
			{
				return GetMargin ( _length, PreEstimatingLength );
			}
			set
			{
				PreEstimatingLength = GetEstimatingSize ( _length, value );
			}
		}

		public bool HasPattern
		{
			get
			{
				// A pattern needs both repeats positive within GeoMath tolerance; one zero repeat
				// means no pattern.
				if ( GeoMath.AreGeoLessOrEqual ( HoriRepeat, 0.0 ) ||
					GeoMath.AreGeoLessOrEqual ( VertRepeat, 0.0 ) )
					return false;
				return true;
			}
		}
		public double HoriRepeat
		{
			get
			{
				return _horiRepeat.Value;
			}
		}

		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreHoriRepeat
		{
			get
			{
				return _horiRepeat;
			}
			set
			{
				// Negative repeats are rejected but zero is accepted, which clears the pattern;
				// HasPattern is notified because it depends on both repeats.
				if ( GeoMath.AreGeoLess ( value.Value, 0 ) || _horiRepeat == value )
					return;

				_horiRepeat = value;
				OnPropertyChanged ("HoriRepeat");
				OnPropertyChanged ("PreHoriRepeat");
				OnPropertyChanged ("HasPattern");
			}
		}

		public double HoriDrop
		{
			get
			{
				return _horiDrop.Value;
			}
		}

		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreHoriDrop
		{
			get
			{
				return _horiDrop;
			}
			set
			{
				// Drops do not affect HasPattern, so only the drop names are notified.
				if ( GeoMath.AreGeoLess ( value.Value, 0 ) || _horiDrop == value )
					return;

				_horiDrop = value;
				OnPropertyChanged ("HoriDrop");
				OnPropertyChanged ("PreHoriDrop");
			}
		}


		public double VertRepeat
		{
			get
			{
				return _vertRepeat.Value;
			}
		}

		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreVertRepeat
		{
			get
			{
				return _vertRepeat;
			}
			set
			{
				if ( GeoMath.AreGeoLess ( value.Value, 0 ) || _vertRepeat == value )
					return;

				_vertRepeat = value;
				OnPropertyChanged ("VertRepeat");
				OnPropertyChanged ("PreVertRepeat");
				OnPropertyChanged ("HasPattern");
			}
		}

		public double VertDrop
		{
			get
			{
				return _vertDrop.Value;
			}
		}

		[ProductProperty ( ProductChangeAffect.Both )]
		public PrecisionDouble PreVertDrop
		{
			get
			{
				return _vertDrop;
			}
			set
			{
				if ( GeoMath.AreGeoLess ( value.Value, 0 ) || _vertDrop == value )
					return;

				_vertDrop = value;
				OnPropertyChanged ("VertDrop");
				OnPropertyChanged ("PreVertDrop");
			}
		}

		PrecisionDouble _width;
		PrecisionDouble _estimatingWidth;
		PrecisionDouble _length;
		PrecisionDouble _estimatingLength;

		PrecisionDouble _horiRepeat;
		PrecisionDouble _horiDrop;
		PrecisionDouble _vertRepeat;
		PrecisionDouble _vertDrop;

		/// <summary>
		/// The base data loads first, and the box name is then reset to the localized roll name
		/// whatever value was there.
		/// </summary>
		public override void FromXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			base.FromXml ( xmlEle, cnt );
			_boxName = ProductLocalization.GetLocalization ("Roll_BoxName", "Roll");

			_width = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "width", _width );
			// When absent, estimating sizes fall back to the empty sentinel rather than the
			// current value, so a missing attribute means unset; the other sizes keep their
			// current values.
			_estimatingWidth = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "estimatingWidth", s_emptyEstimatingWidth );
			_length = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "length", _length );
			_estimatingLength = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "estimatingLength", s_emptyEstimatingLength );
			_horiRepeat = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "horiRepeat", _horiRepeat );
			_horiDrop = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "horiDrop", _horiDrop );
			_vertRepeat = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "vertRepeat", _vertRepeat );
			_vertDrop = XmlProdToolkit.GetPrecisionDoubleAttribute ( xmlEle, "vertDrop", _vertDrop );
		}
		public override void ToXml ( XmlElement xmlEle, IXmlContext cnt )
		{
			base.ToXml ( xmlEle, cnt );

			XmlProdToolkit.SetAttribute ( xmlEle, "width", _width );
			// Estimating sizes pass the empty sentinel as an extra argument, the same value
			// FromXml falls back to when the attribute is missing.
			XmlProdToolkit.SetAttribute ( xmlEle, "estimatingWidth", _estimatingWidth, s_emptyEstimatingWidth );
			XmlProdToolkit.SetAttribute ( xmlEle, "length", _length );
			XmlProdToolkit.SetAttribute ( xmlEle, "estimatingLength", _estimatingLength, s_emptyEstimatingLength );

			XmlProdToolkit.SetAttribute ( xmlEle, "horiRepeat", _horiRepeat );
			XmlProdToolkit.SetAttribute ( xmlEle, "horiDrop", _horiDrop );
			XmlProdToolkit.SetAttribute ( xmlEle, "vertRepeat", _vertRepeat );
			XmlProdToolkit.SetAttribute ( xmlEle, "vertDrop", _vertDrop );
		}
	}
}
