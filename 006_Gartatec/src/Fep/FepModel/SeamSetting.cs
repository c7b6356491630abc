/*
 * Holds three seam values, each a PrecisionDouble: a stretch rate and a minimum cut width and
 * length. Each value has a Pre property that exposes and clamps the PrecisionDouble and a plain
 * double getter for its number. Setting a Pre property raises PropertyChanged for both names, but
 * only when the clamped value differs. FromXml, ToXml and CopyFrom move the raw fields directly,
 * with no clamping.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Revertible;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
	//
	// Stores the stretch rate and the minimum cut size used for seams.
	//
	#region SeamSetting
	[Xmlable("SeamSetting", IsUnique = false)]
	public sealed class SeamSetting : IXmlable, INotifyPropertyChanged
	{
		/// <summary>
		/// Defaults: stretch rate 0.01 with precision -2, minimum cut width 300 and minimum cut
		/// length 600, both with centimeter precision.
		/// </summary>
		private PrecisionDouble _stretchRate = new PrecisionDouble(0.01, -2);
		private PrecisionDouble _minCutWidth = new PrecisionDouble(300, LengthPrecision.Centimeter);
		private PrecisionDouble _minCutLength = new PrecisionDouble(600, LengthPrecision.Centimeter);

		public SeamSetting() {}

		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string name) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name)); }

		public double StretchRate { get { return _stretchRate.Value; } }

		public PrecisionDouble PreStretchRate {
			get { return _stretchRate; }
			// The value is clamped to the range 0 to 0.05 and keeps its precision. For example,
			// 0.08 becomes 0.05 and -0.01 becomes 0. If the clamped value equals the current one,
			// no event fires.
			set {
				double val = Math.Max(0, value.Value);
				val = Math.Min(0.05, val);
				value = new PrecisionDouble(val, value.Precision);
				if (_stretchRate == value)
					return;
				
				_stretchRate = value;
				OnPropertyChanged("PreStretchRate");
				OnPropertyChanged("StretchRate");
			}
		}

		public double MinCutWidth { get { return _minCutWidth.Value; } }

		public PrecisionDouble PreMinCutWidth {
			get { return _minCutWidth; }
			set {
				// Negative values become 0, and there is no upper limit. The minimum cut length
				// setter below follows the same rule.
				value = new PrecisionDouble(Math.Max(0, value.Value), value.Precision);
				if (_minCutWidth == value)
					return;
				
				_minCutWidth = value;
				OnPropertyChanged("PreMinCutWidth");
				OnPropertyChanged("MinCutWidth");
			}
		}
		
		public double MinCutLength { get { return _minCutLength.Value; } }

		public PrecisionDouble PreMinCutLength {
			get { return _minCutLength; }
			set {
				value = new PrecisionDouble(Math.Max(0, value.Value), value.Precision);
				if (_minCutLength == value)
					return;
				
				_minCutLength = value;
				OnPropertyChanged("PreMinCutLength");
				OnPropertyChanged("MinCutLength");
			}
		}

		//
		// IXmlable Implementations
		// 
		public void FromXml (XmlElement xmlEle, IXmlContext cnt)
		{
			// The current field value is passed as the third argument of each read. Values read
			// here skip the setter clamps and raise no PropertyChanged.
			_stretchRate = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "stretchRate", _stretchRate);
			_minCutWidth = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "minCutWidth", _minCutWidth);
			_minCutLength = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "minCutLength", _minCutLength);
		}

		public void ToXml (XmlElement xmlEle, IXmlContext cnt)
		{
			XmlProdToolkit.SetAttribute(xmlEle, "stretchRate", _stretchRate);
			XmlProdToolkit.SetAttribute(xmlEle, "minCutWidth", _minCutWidth);
			XmlProdToolkit.SetAttribute(xmlEle, "minCutLength", _minCutLength);
		}
		/// <summary>
		/// A null source or the object itself is ignored. Fields are copied without clamping.
		/// Passing null to OnPropertyChanged tells listeners that all properties may have changed.
		/// </summary>
		public void CopyFrom(SeamSetting rhs)
		{
			if (rhs == null || this == rhs)
				return;
			
			_stretchRate = rhs._stretchRate;
			_minCutWidth = rhs._minCutWidth;
			_minCutLength = rhs._minCutLength;
			OnPropertyChanged(null);
		}
	}
	#endregion
	
}
