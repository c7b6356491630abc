/*
 * Holds floor-layout settings: tile settings per material family, carpet and vinyl seam and layout
 * settings, and a stair default, on top of the shape settings in ShapeSettings. TileSetting clamps
 * each value in its setters and raises PropertyChanged for that property and for any property
 * whose value depends on it, while FromXml and CopyFrom write its fields directly.
 * FepShapeSettings sends a roll product, tile product, product type or tile pattern to one of its
 * settings objects. It also keeps per-thread, lazily created metric and imperial default
 * instances, a default measure setting and a general setting, and CurrentInstance picks between
 * the two defaults by the measure setting's system. The private FepShapeSettingsObj saves and
 * loads that static state: the measure setting first, then data copied into the existing metric
 * and imperial instances, then the general setting.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.Fep.Printables;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Plain holder pairing a dye lot string with a length and an index; it has no logic beyond the
    /// constructor.
    /// </summary>
    public class RollDyeLotLenInd
    {
        public string DyeLot { get; set; }
        public double Length { get; set; }
        public int Index { get; set; }

        public RollDyeLotLenInd(string dyelot, double len, int ind)
        {
            DyeLot = dyelot;
            Length = len;
            Index = ind;
        }
    }

    /// <summary>
    /// Cutting and grout options for one family of tile products; instances are kept by
    /// FepShapeSettings, one each for soft, ceramic and wood tiles.
    /// </summary>
    [Xmlable("TileSetting", IsUnique = false)]
    public sealed class TileSetting : IXmlable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Only used to compute MaxTinyWidth; it is never serialized, copied or compared.
        /// </summary>
        ITileProduct         _targetTile;
        double               _groutWidth = 0;
        bool                 _isCutFixed = false;
        bool                 _allowRotation = true;
        bool                 _preferFactoryEdge = true;
        int                  _maxCutTimes = 1;
        /// <summary>
        /// The PrecisionDouble fields pair a length with the precision it is shown at; setters keep
        /// the precision of the incoming value.
        /// </summary>
        PrecisionDouble      _cutMargin = new PrecisionDouble(0, LengthPrecision.Centimeter);
        PrecisionDouble      _tinyTileWidth = new PrecisionDouble(25, LengthPrecision.Centimeter);
        TileWasteShareOption _wasteShareOption = TileWasteShareOption.ByRoom;
        /// <summary>
        /// Default radius is 60 feet, held at centimeter precision.
        /// </summary>
        PrecisionDouble      _wasteShareRadius = new PrecisionDouble(60 * GeoDefs.c1Ft, LengthPrecision.Centimeter);

        public TileSetting() { }
        public TileSetting(TileSetting rhs) { CopyFrom(rhs); }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string name)
        {
            if (PropertyChanged!=null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Write-only; changing the tile changes MaxTinyWidth, so the tiny-width properties are
        /// announced even though the stored _tinyTileWidth is not touched and is clamped again on
        /// each read.
        /// </summary>
        public ITileProduct TargetTile
        {
            set
            {
                if (_targetTile == value)
                    return;
                _targetTile = value;
                OnPropertyChanged("PreTinyTileWidth");
                OnPropertyChanged("TinyTileWidth");
            }
        }

        /// <summary>
        /// Clamps to the range 0 to one inch, so -2 becomes 0 and 3 inches becomes 1 inch; unlike
        /// the other setters there is no equality check, so every assignment raises GroutWidth.
        /// </summary>
        public double GroutWidth
        {
            get { return _groutWidth; }
            set
            {
                value = Math.Max(0, value);
                value = Math.Min(value, GeoDefs.c1Inch);
                _groutWidth = value;
                OnPropertyChanged("GroutWidth");
            }
        }

        /// <summary>
        /// While cut is fixed, AllowRotation and PreferFactoryEdge read as false, so both are
        /// announced along with IsCutFixed.
        /// </summary>
        public bool IsCutFixed
        {
            get { return _isCutFixed; }
            set
            {
                if (_isCutFixed == value)
                    return;
                _isCutFixed = value;
                OnPropertyChanged("IsCutFixed");
                OnPropertyChanged("AllowRotation");
                OnPropertyChanged("PreferFactoryEdge");
            }
        }
        /// <summary>
        /// The getter is masked by IsCutFixed, but the setter stores and compares the underlying
        /// flag, so setting true while cut is fixed takes effect once IsCutFixed is cleared.
        /// </summary>
        public bool AllowRotation
        {
            get { return !_isCutFixed && _allowRotation; }
            set
            {
                if (_allowRotation == value)
                    return;
                _allowRotation = value;
                OnPropertyChanged("AllowRotation");
            }
        }
        /// <summary>
        /// Same masking as AllowRotation: reads false whenever IsCutFixed is true, whatever was
        /// stored.
        /// </summary>
        public bool PreferFactoryEdge
        {
            get { return !_isCutFixed && _preferFactoryEdge; }
            set
            {
                if (_preferFactoryEdge == value)
                    return;
                _preferFactoryEdge = value;
                OnPropertyChanged("PreferFactoryEdge");
            }
        }
        /// <summary>
        /// Clamps to 1 through 5 before comparing, so 0 becomes 1 and 9 becomes 5, and an
        /// out-of-range value that clamps to the current one raises no event.
        /// </summary>
        public int MaxCutTimes
        {
            get { return _maxCutTimes; }
            set
            {
                value = Math.Max(1, value);
                value = Math.Min(value, 5);
                if (value == _maxCutTimes)
                    return;
                _maxCutTimes = value;
                OnPropertyChanged("MaxCutTimes");
            }
        }
        /// <summary>
        /// Read-only numeric view of PreCutMargin.
        /// </summary>
        public double CutMargin
        {
            get { return _cutMargin.Value; }
        }
        /// <summary>
        /// The setter clamps the value to 0 through 4 inches and rebuilds it with the caller's
        /// precision, then stores it only if it differs from the current margin, raising both
        /// cut-margin properties.
        /// </summary>
        public PrecisionDouble PreCutMargin
        {
            get { return _cutMargin; }
            set
            {
                double ddd = Math.Max(0, value.Value);
                ddd = Math.Min(ddd, 4 * GeoDefs.c1Inch);
                value = new PrecisionDouble(ddd, (LengthPrecision)value.Precision);
                if (value == _cutMargin)
                    return;
                _cutMargin = value;
                OnPropertyChanged("PreCutMargin");
                OnPropertyChanged("CutMargin");
            }
        }
        /// <summary>
        /// Numeric view of the clamped PreTinyTileWidth, not of the stored field.
        /// </summary>
        public double TinyTileWidth
        {
            get { return PreTinyTileWidth.Value; }
        }
        /// <summary>
        /// The getter clamps the stored width to the current MaxTinyWidth on every read. If
        /// clamping changed nothing, the stored precision is kept; otherwise the result is shown at
        /// millimeter precision. Example: a tile whose shorter side is 8 inches gives a limit of 2
        /// inches, so a stored 3 inches reads as 2 inches in millimeters.
        /// </summary>
        public PrecisionDouble PreTinyTileWidth
        {
            get
            {
                double value = Math.Min(MaxTinyWidth, _tinyTileWidth.Value);
                if (GeoMath.AreGeoEqual(value, _tinyTileWidth.Value))
                    return new PrecisionDouble(value, (LengthPrecision)_tinyTileWidth.Precision);
                else
                    return new PrecisionDouble(value, LengthPrecision.Millimeter);
            }
            // Clamps to 0 through the MaxTinyWidth of the current target tile, so the stored value
            // depends on which tile was set at write time.
            set
            {
                double ddd = value.Value;
                ddd = Math.Max(0, ddd);
                ddd = Math.Min(ddd, MaxTinyWidth);
                value = new PrecisionDouble(ddd, (LengthPrecision)value.Precision);
                if (value == _tinyTileWidth)
                    return;
                _tinyTileWidth = value;
                OnPropertyChanged("PreTinyTileWidth");
                OnPropertyChanged("TinyTileWidth");
            }
        }
        /// <summary>
        /// With no target tile the limit is 4 inches; otherwise it is a quarter of the tile's
        /// shorter side, capped at 4 inches, e.g. a 12 by 24 inch tile gives min(3, 4) = 3 inches.
        /// </summary>
        double MaxTinyWidth
        {
            get
            {
                if (_targetTile == null)
                    return 4 * GeoDefs.c1Inch;
                double w = Math.Min(_targetTile.Width, _targetTile.Length) / 4;
                return Math.Min(w, 4 * GeoDefs.c1Inch);
            }
        }
        /// <summary>
        /// Assignments of the current option are ignored.
        /// </summary>
        public TileWasteShareOption WasteShareOption
        {
            get { return _wasteShareOption; }
            set
            {
                if (value == _wasteShareOption)
                    return;
                _wasteShareOption = value;
                OnPropertyChanged("WasteShareOption");
            }
        }
        /// <summary>
        /// Read-only numeric view of PreWasteShareRadius.
        /// </summary>
        public double WasteShareRadius
        {
            get { return _wasteShareRadius.Value; }
        }
        /// <summary>
        /// A radius that is geometrically zero is stored as zero; any other value, negative ones
        /// included, is raised to at least 3 feet, so 1 foot becomes 3 feet and 10 feet stays 10
        /// feet. There is no upper bound.
        /// </summary>
        public PrecisionDouble PreWasteShareRadius
        {
            get { return _wasteShareRadius; }
            set
            {
                double ddd = value.Value;
                if (!GeoMath.AreGeoEqual(ddd, 0))
                    ddd = Math.Max(3 * GeoDefs.c1Ft, ddd);
                value = new PrecisionDouble(ddd, (LengthPrecision)value.Precision);
                if (value == _wasteShareRadius)
                    return;
                _wasteShareRadius = value;
                OnPropertyChanged("PreWasteShareRadius");
                OnPropertyChanged("WasteShareRadius");
            }
        }

        #region Implement IXmlable
        /// <summary>
        /// Writes fields directly, so no setter clamps run and no PropertyChanged is raised. A
        /// missing attribute keeps the field's current value, except groutWidth, which falls back
        /// to 0.
        /// </summary>
        public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            _groutWidth = XmlToolkit.GetDoubleAttribute(xmlEle, "groutWidth", 0);
            _isCutFixed = XmlToolkit.GetBoolAttribute(xmlEle, "isCutFixed", _isCutFixed);
            _allowRotation = XmlToolkit.GetBoolAttribute(xmlEle, "allowRotation", _allowRotation);
            _preferFactoryEdge = XmlToolkit.GetBoolAttribute(xmlEle, "preferFactoryEdge", _preferFactoryEdge);
            _maxCutTimes = XmlToolkit.GetInt32Attribute(xmlEle, "maxCutTimes", _maxCutTimes);
            _cutMargin = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "cutMargin", _cutMargin);
            _tinyTileWidth = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "tinyTileWidth", _tinyTileWidth);
            _wasteShareOption = XmlToolkit.GetEnumAttribute<TileWasteShareOption>(xmlEle, "wasteShareOption", _wasteShareOption);
            _wasteShareRadius = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "wasteShareRadius", _wasteShareRadius);
        }
        /// <summary>
        /// Writes the stored fields, so allowRotation and preferFactoryEdge are saved unmasked even
        /// when isCutFixed is true.
        /// </summary>
        public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "groutWidth", _groutWidth);
            XmlToolkit.SetAttribute(xmlEle, "isCutFixed", _isCutFixed);
            XmlToolkit.SetAttribute(xmlEle, "allowRotation", _allowRotation);
            XmlToolkit.SetAttribute(xmlEle, "preferFactoryEdge", _preferFactoryEdge);
            XmlToolkit.SetAttribute(xmlEle, "maxCutTimes", _maxCutTimes);
            XmlProdToolkit.SetAttribute(xmlEle, "cutMargin", _cutMargin);
            XmlProdToolkit.SetAttribute(xmlEle, "tinyTileWidth", _tinyTileWidth);
            XmlToolkit.SetEnumAttribute<TileWasteShareOption>(xmlEle, "wasteShareOption", _wasteShareOption);
            XmlProdToolkit.SetAttribute(xmlEle, "wasteShareRadius", _wasteShareRadius);
        }
        #endregion

        /// <summary>
        /// Copies every field but _targetTile; a null or same-object source does nothing. Passing
        /// null as the property name tells listeners that all properties changed.
        /// </summary>
        public void CopyFrom(TileSetting rhs)
        {
            if (rhs == null || this == rhs)
                return;
            _groutWidth = rhs._groutWidth;
            _isCutFixed = rhs._isCutFixed;
            _allowRotation = rhs._allowRotation;
            _preferFactoryEdge = rhs._preferFactoryEdge;
            _maxCutTimes = rhs._maxCutTimes;
            _cutMargin = rhs._cutMargin;
            _tinyTileWidth = rhs._tinyTileWidth;
            _wasteShareOption = rhs._wasteShareOption;
            _wasteShareRadius = rhs._wasteShareRadius;
            OnPropertyChanged(null);
        }
        /// <summary>
        /// Compares AllowRotation and PreferFactoryEdge through their masked getters, so two
        /// cut-fixed settings match whatever their stored flags are. Grout width uses geometric
        /// tolerance, the PrecisionDouble values compare by value through IsValueEqual, and the
        /// target tile is not compared.
        /// </summary>
        public bool IsSameWith(TileSetting rhs)
        {
            if (rhs == null)
                return false;
            else if (this == rhs)
                return true;
            else if (!GeoMath.AreGeoEqual(_groutWidth, rhs._groutWidth))
                return false;
            else if (IsCutFixed != rhs.IsCutFixed || AllowRotation != rhs.AllowRotation || 
                PreferFactoryEdge != rhs.PreferFactoryEdge)
                return false;
            else if (MaxCutTimes != rhs.MaxCutTimes || !_cutMargin.IsValueEqual(rhs._cutMargin) || 
                !_tinyTileWidth.IsValueEqual(rhs._tinyTileWidth) || WasteShareOption != rhs.WasteShareOption || 
                !_wasteShareRadius.IsValueEqual(rhs._wasteShareRadius))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Extends ShapeSettings with the carpet, vinyl, tile and stair settings; IsUnique is true
    /// here, while TileSetting is registered with IsUnique false.
    /// </summary>
    [Xmlable("FepShapeSettings", IsUnique = true)]
    public class FepShapeSettings : ShapeSettings
    {
        #region Members
        /// <summary>
        /// Each settings object is created once and only ever filled through CopyFrom or its own
        /// setters, so references handed out by the getters stay valid.
        /// </summary>
        protected SeamSetting       _carpetSeamSetting = new SeamSetting();
        protected SeamSetting       _vinylSeamSetting = new SeamSetting();
        protected LayoutSetting     _carpetLayoutSetting = new LayoutSetting();
        protected LayoutSetting     _vinylLayoutSetting = new LayoutSetting();
        protected TileSetting       _softTileSetting = new TileSetting();
        protected TileSetting       _ceramicTileSetting = new TileSetting();
        protected TileSetting       _woodTileSetting = new TileSetting();
        /// <summary>
        /// Default number of stair steps per break; the public setter keeps it at least 1.
        /// </summary>
        protected int               _defStairStepPerBreak = 3;
        #endregion

        /// <summary>
        /// ThreadStatic fields get no per-thread initializer, so each thread's value starts null
        /// and is created lazily by the getter below.
        /// </summary>
        [ThreadStatic]
        protected static MeasureSetting _defMeasureSetting;
        /// <summary>
        /// On first read on a thread, creates the setting and subscribes the handler that refreshes
        /// Shape.Settings.
        /// </summary>
        public static MeasureSetting DefaultMeasureSetting
        {
            get
            {
                if (_defMeasureSetting == null) {
                    _defMeasureSetting = new MeasureSetting();
                    _defMeasureSetting.MeasureSettingChanged += _defMeasureSetting_MeasureSettingChanged;
                }
                return _defMeasureSetting;
            }
            // Removing and then adding the handler leaves exactly one subscription on the new
            // object even if it was already subscribed; the value is dereferenced, so it must not
            // be null.
            internal set
            {
                if (_defMeasureSetting == value)
                    return;
                _defMeasureSetting = value;
                _defMeasureSetting.MeasureSettingChanged -= _defMeasureSetting_MeasureSettingChanged;
                _defMeasureSetting.MeasureSettingChanged += _defMeasureSetting_MeasureSettingChanged;
            }
        }
        /// <summary>
        /// When the measure setting changes, Shape.Settings is reassigned to the metric or imperial
        /// instance matching the new system.
        /// </summary>
        static void _defMeasureSetting_MeasureSettingChanged(object sender, EventArgs e)
        {
            Shape.Settings = FepShapeSettings.CurrentInstance;
        }

        #region Metric and Imperial default instances
        /// <summary>
        /// Per-thread metric defaults, built on first read by CreateMetricDefaultInstance.
        /// </summary>
        [ThreadStatic]
        protected static FepShapeSettings _metricInstance;
        public static FepShapeSettings MetricInstance
        {
            get
            {
                if (_metricInstance == null)
                    _metricInstance = CreateMetricDefaultInstance();
                return _metricInstance;
            }
            internal set
            {
                _metricInstance = value;
            }
        }

        /// <summary>
        /// Chooses by Measure.CurrentSystem, whereas CurrentInstance chooses by
        /// DefaultMeasureSetting; each call returns a new object, not the cached instance.
        /// </summary>
        public static FepShapeSettings CreateDefaultInstance()
        {
            if (Measure.CurrentSystem == MeasureSystem.Metric)
                return CreateMetricDefaultInstance();
            return CreateImperialDefaultInstance();
        }
        /// <summary>
        /// Metric defaults change only tile settings: zero grout and cut margin, a 25 millimeter
        /// tiny-tile width, and factory edges preferred for ceramic tiles only. All other fields
        /// keep their initializer and base-class defaults.
        /// </summary>
        public static FepShapeSettings CreateMetricDefaultInstance()
        {
            FepShapeSettings shapeSettings = new FepShapeSettings();
            shapeSettings.SoftTileSetting.GroutWidth = 0;
            shapeSettings.CeramicTileSetting.GroutWidth = 0;
            shapeSettings.WoodTileSetting.GroutWidth = 0;
            shapeSettings.CeramicTileSetting.PreCutMargin = new PrecisionDouble();
            shapeSettings.SoftTileSetting.PreCutMargin = new PrecisionDouble();
            shapeSettings.WoodTileSetting.PreCutMargin = new PrecisionDouble();
            shapeSettings.CeramicTileSetting.PreTinyTileWidth = new PrecisionDouble(25, LengthPrecision.Millimeter);
            shapeSettings.SoftTileSetting.PreTinyTileWidth = new PrecisionDouble(25, LengthPrecision.Millimeter);
            shapeSettings.WoodTileSetting.PreTinyTileWidth = new PrecisionDouble(25, LengthPrecision.Millimeter);
            shapeSettings.CeramicTileSetting.PreferFactoryEdge = true;
            shapeSettings.SoftTileSetting.PreferFactoryEdge = false;
            shapeSettings.WoodTileSetting.PreferFactoryEdge = false;
            return shapeSettings;
        }
        /// <summary>
        /// Imperial defaults also set the protected base-class fields directly, giving a zero
        /// drawing snap, a 650 by 650 foot layer, and wall, door, window, elevation and stair sizes
        /// in inches and feet, all at centimeter precision. The roll settings are configured below.
        /// </summary>
        public static FepShapeSettings CreateImperialDefaultInstance()
        {
            FepShapeSettings shapeSettings = new FepShapeSettings();
            shapeSettings._drawingSnap = new PrecisionDouble(0, LengthPrecision.Centimeter);
            shapeSettings._defLayerSize = new Size2d(650 * GeoDefs.c1Ft, 650 * GeoDefs.c1Ft);
            shapeSettings._defWallHeight = new PrecisionDouble(118 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defWallThickness = new PrecisionDouble(5 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defDoorWidth = new PrecisionDouble(36 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defDoorHeight = new PrecisionDouble(8 * GeoDefs.c1Ft, LengthPrecision.Centimeter);
            shapeSettings._defDoorStyle = DoorStyle.Common;
            shapeSettings._defDoorOpenLeft = false;
            shapeSettings._defDoorOpenIn = true;
            shapeSettings._defDoorIgnoreFloorArea = false;
            shapeSettings._defWindowWidth = new PrecisionDouble(48 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defWindowHeight = new PrecisionDouble(36 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defWindowAltitude = new PrecisionDouble(36 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defWindowIgnoreFloorArea = true;
            shapeSettings._defElevationHeight = new PrecisionDouble(36 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defStairWidth = new PrecisionDouble(48 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defTreadWidth = new PrecisionDouble(11 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._defRiserHeight = new PrecisionDouble(7 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            // Same tile choices as the metric defaults, but with a one inch tiny-tile width at
            // centimeter precision.
            shapeSettings.CeramicTileSetting.GroutWidth = 0;
            shapeSettings.SoftTileSetting.GroutWidth = 0;
            shapeSettings.WoodTileSetting.GroutWidth = 0;
            shapeSettings.CeramicTileSetting.PreCutMargin = new PrecisionDouble(0, LengthPrecision.Centimeter);
            shapeSettings.SoftTileSetting.PreCutMargin = new PrecisionDouble(0, LengthPrecision.Centimeter);
            shapeSettings.WoodTileSetting.PreCutMargin = new PrecisionDouble(0, LengthPrecision.Centimeter);
            shapeSettings.CeramicTileSetting.PreTinyTileWidth = new PrecisionDouble(1 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings.SoftTileSetting.PreTinyTileWidth = new PrecisionDouble(1 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings.WoodTileSetting.PreTinyTileWidth = new PrecisionDouble(1 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings.CeramicTileSetting.PreferFactoryEdge = true;
            shapeSettings.SoftTileSetting.PreferFactoryEdge = false;
            shapeSettings.WoodTileSetting.PreferFactoryEdge = false;
            // Carpet seams get a minimum cut of 1 foot wide by 2 feet long.
            shapeSettings._carpetSeamSetting.PreMinCutWidth = new PrecisionDouble(1 * GeoDefs.c1Ft, LengthPrecision.Centimeter);
            shapeSettings._carpetSeamSetting.PreMinCutLength = new PrecisionDouble(2 * GeoDefs.c1Ft, LengthPrecision.Centimeter);
            // This copy must follow the two carpet seam assignments above, so that vinyl picks
            // them up.
            shapeSettings._vinylSeamSetting.CopyFrom(shapeSettings._carpetSeamSetting);
            shapeSettings._carpetLayoutSetting.PreCutMargin = new PrecisionDouble(3 * GeoDefs.c1Inch, LengthPrecision.Centimeter);
            shapeSettings._carpetLayoutSetting.PreMaxRollCutLength = new PrecisionDouble(60 * GeoDefs.c1Ft, LengthPrecision.Centimeter);
            // Vinyl layout copies the carpet layout after its margin and maximum roll cut length
            // are set; the next line then overrides only the T-seam count, setting it to zero for
            // vinyl.
            shapeSettings._vinylLayoutSetting.CopyFrom(shapeSettings._carpetLayoutSetting);
            shapeSettings._vinylLayoutSetting.MaxTSeamCount = 0;
            return shapeSettings;
        }
        /// <summary>
        /// Per-thread imperial defaults, built on first read by CreateImperialDefaultInstance.
        /// </summary>
        [ThreadStatic]
        protected static FepShapeSettings _imperialInstance;
        public static FepShapeSettings ImperialInstance
        {
            get
            {
                if (_imperialInstance == null)
                    _imperialInstance = CreateImperialDefaultInstance();
                return _imperialInstance;
            }
            internal set
            {
                _imperialInstance = value;
            }
        }

        /// <summary>
        /// Returns the cached imperial instance when the default measure setting is imperial; any
        /// other system gets the metric instance.
        /// </summary>
        public static FepShapeSettings CurrentInstance
        {
            get
            {
                if (DefaultMeasureSetting.MeasureSystemSetting == MeasureSystem.Imperial)
                    return ImperialInstance;
                return MetricInstance;
            }
        }
        #endregion

        #region GeneralSetting
        /// <summary>
        /// Per-thread general setting, created empty on first read.
        /// </summary>
        [ThreadStatic]
        protected static FepGeneralSetting _generalSetting;
        public static FepGeneralSetting GeneralSetting
        {
            get
            {
                if (_generalSetting == null)
                    _generalSetting = new FepGeneralSetting();
                return _generalSetting;
            }
            internal set
            {
                _generalSetting = value;
            }
        }
        #endregion

        #region Implement IXmlZipable
        /// <summary>
        /// Unlike the fields above, this one is not ThreadStatic, so all threads share the one
        /// lazily created FepShapeSettingsObj.
        /// </summary>
        static IXmlZipable _xmlZipInstance;
        public static IXmlZipable XmlZipInstance
        {
            get
            {
                if (_xmlZipInstance == null)
                    _xmlZipInstance = new FepShapeSettingsObj();
                return _xmlZipInstance;
            }
        }
        #endregion

        #region Design Settings
        /// <summary>
        /// Values below 1 are raised to 1, so 0 or -4 are stored as 1.
        /// </summary>
        public int DefaultStairStepPerBreak
        {
            get { return _defStairStepPerBreak; }
            set { _defStairStepPerBreak = Math.Max(1, value); }
        }
        public SeamSetting CarpetSeamSetting
        {
            get { return _carpetSeamSetting; }
        }
        public LayoutSetting CarpetLayoutSetting
        {
            get { return _carpetLayoutSetting; }
        }
        public SeamSetting VinylSeamSetting
        {
            get { return _vinylSeamSetting; }
        }
        public LayoutSetting VinylLayoutSetting
        {
            get { return _vinylLayoutSetting; }
        }
        /// <summary>
        /// Only a non-null vinyl roll gets the vinyl settings; null and every other roll type get
        /// the carpet settings.
        /// </summary>
        public SeamSetting GetSeamSetting(IRollProduct prod)
        {
            if (prod != null && prod.ProdTypeExt.ProdType == ProductType.VinylRoll)
                return _vinylSeamSetting;
            else
                return _carpetSeamSetting;
        }
        /// <summary>
        /// Same rule as GetSeamSetting: vinyl rolls get the vinyl layout, everything else, null
        /// included, gets the carpet layout.
        /// </summary>
        public LayoutSetting GetLayoutSetting(IRollProduct prod)
        {
            if (prod != null && prod.ProdTypeExt.ProdType == ProductType.VinylRoll)
                return _vinylLayoutSetting;
            else
                return _carpetLayoutSetting;
        }

        public TileSetting SoftTileSetting
        {
            get { return _softTileSetting; }
        }
        public TileSetting CeramicTileSetting
        {
            get { return _ceramicTileSetting; }
        }
        public TileSetting WoodTileSetting
        {
            get { return _woodTileSetting; }
        }
        /// <summary>
        /// NatureStone and ParquetStone map to the soft setting, WoodPlank and Parquet to the wood
        /// setting, and every other type to the ceramic setting.
        /// </summary>
        public TileSetting GetTileSetting(ProductType pt)
        {
            switch (pt) {
            case ProductType.NatureStone:
            case ProductType.ParquetStone:
                return _softTileSetting;
            case ProductType.WoodPlank:
            case ProductType.Parquet:
                return _woodTileSetting;
            }
            return _ceramicTileSetting;
        }
        /// <summary>
        /// A null tile gets the ceramic setting; otherwise the tile's product type decides.
        /// </summary>
        public TileSetting GetTileSetting(ITileProduct tile)
        {
            if (tile == null)
                return _ceramicTileSetting;
            return GetTileSetting(tile.ProdTypeExt.ProdType);
        }
        /// <summary>
        /// A plank pattern gets the wood setting without looking at its tiles. Otherwise the first
        /// NatureStone or ParquetStone tile returns the soft setting, and a pattern with no such
        /// tile, or with no tiles, falls through to ceramic.
        /// </summary>
        public TileSetting GetTileSetting(ITilePattern tp)
        {
            if (tp == null)
                return _ceramicTileSetting;
            else if (tp.IsPlank)
                return _woodTileSetting;
            else
                foreach (ITileProduct tile in tp.TileProducts) {
                    switch (tile.ProdTypeExt.ProdType) {
                    case ProductType.NatureStone:
                    case ProductType.ParquetStone:
                        return _softTileSetting;
                    }
                }
            return _ceramicTileSetting;
        }
        /// <summary>
        /// Drops the grout only when it is not sold by length and the width is zero or less; a
        /// length-unit grout is kept at zero width, and null stays null.
        /// </summary>
        public IProduct GetDefGrout(IProduct grout, double width)
        {
            if (grout != null && grout.UnitType != ProductUnitType.Length && GeoMath.AreGeoLessOrEqual(width, 0))
                grout = null;
            return grout;
        }
        #endregion

        #region Implement IXmlable
        /// <summary>
        /// Reads the base settings first, then each child element into the existing objects. A
        /// missing child gives null after the cast, which CopyFrom ignores, so that setting keeps
        /// its current values. The tile elements are read under names ending in V1.
        /// </summary>
        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            _carpetSeamSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "carpetSeamSetting") as SeamSetting);
            _vinylSeamSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "vinylSeamSetting") as SeamSetting);
            _carpetLayoutSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "carpetLayoutSetting") as LayoutSetting);
            _vinylLayoutSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "vinylLayoutSetting") as LayoutSetting);
            _softTileSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "softTileSettingV1") as TileSetting);
            _ceramicTileSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "ceramicTileSettingV1") as TileSetting);
            _woodTileSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "woodTileSettingV1") as TileSetting);
            // Written to the field directly with 3 as the fallback, without the setter's minimum
            // of 1.
            _defStairStepPerBreak = XmlToolkit.GetInt32Attribute(xmlEle, "defStairStepPerBreak", 3);
        }
        /// <summary>
        /// Writes the children under the same names FromXml reads, and passes 3 as the attribute
        /// default, matching FromXml's fallback.
        /// </summary>
        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.ToChildElement(xmlEle, cnt, "carpetSeamSetting", _carpetSeamSetting);
            XmlToolkit.ToChildElement(xmlEle, cnt, "vinylSeamSetting", _vinylSeamSetting);
            XmlToolkit.ToChildElement(xmlEle, cnt, "carpetLayoutSetting", _carpetLayoutSetting);
            XmlToolkit.ToChildElement(xmlEle, cnt, "vinylLayoutSetting", _vinylLayoutSetting);
            XmlToolkit.ToChildElement(xmlEle, cnt, "softTileSettingV1", _softTileSetting);
            XmlToolkit.ToChildElement(xmlEle, cnt, "ceramicTileSettingV1", _ceramicTileSetting);
            XmlToolkit.ToChildElement(xmlEle, cnt, "woodTileSettingV1", _woodTileSetting);
            XmlToolkit.SetAttribute(xmlEle, "defStairStepPerBreak", _defStairStepPerBreak, 3);
        }
        #endregion

        #region Xml helper class
        /// <summary>
        /// Serializes the static, per-thread state of FepShapeSettings rather than one instance; it
        /// is reached through XmlZipInstance.
        /// </summary>
        [Xmlable("FepShapeSettingsObj", IsUnique = true)]
        private class FepShapeSettingsObj : IXmlZipable, IXmlable
        {
            IXmlZipSubContents      _subContents = XmlableFactory.CreateXmlZipSubContents();

            public string XmlZipBaseFolder { get; set; }
            /// <summary>
            /// Null is rejected; every accepted assignment raises SubContentsChanged, even if it is
            /// the same object.
            /// </summary>
            public IXmlZipSubContents SubContents
            {
                get { return _subContents; }
                set
                {
                    if (value == null)
                        throw new ArgumentNullException();
                    _subContents = value;
                    OnSubContentsChanged();
                }
            }
            IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
            public event EventHandler SubContentsChanged
            {
                add { _SubContentsChangedMgr.AddHandler(value); }
                remove { _SubContentsChangedMgr.RemoveHandler(value); }
            }
            protected void OnSubContentsChanged()
            {
                _SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
            }

            /// <summary>
            /// The order matters: the measure setting is copied into the existing default object
            /// and applied first, then the metric and imperial instances, then the general setting.
            /// </summary>
            public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
            {
                IXmlFormatter formatter = XmlableFactory.CreateXmlFormatter();
                MeasureSetting def = XmlFepToolkit.FromChildElementMeasureSetting(xmlEle, cnt, "defMeasureSetting");
                FepShapeSettings.DefaultMeasureSetting.CopyFrom(def);
                FepShapeSettings.DefaultMeasureSetting.ApplyOnApplication();

                // Each instance is stored as the first child element inside its wrapper element.
                // When the wrapper is missing, or its first child is not an element, null is
                // passed to the context, and nothing is copied unless the result is a
                // FepShapeSettings.
                System.Xml.XmlElement insEle = xmlEle["metricInstance"];
                if (insEle != null)
                    insEle = insEle.FirstChild as System.Xml.XmlElement;
                FepShapeSettings shapeSettings = cnt.FromXml(insEle, false) as FepShapeSettings;
                if (shapeSettings != null) {
                    // Loaded data is copied into the cached instance instead of replacing it, so
                    // references to MetricInstance taken earlier still see the loaded values.
                    formatter.CopyData(FepShapeSettings.MetricInstance, shapeSettings);
                }

                insEle = xmlEle["imperialInstance"];
                if (insEle != null)
                    insEle = insEle.FirstChild as System.Xml.XmlElement;
                shapeSettings = cnt.FromXml(insEle, false) as FepShapeSettings;
                if (shapeSettings != null) {
                    formatter.CopyData(FepShapeSettings.ImperialInstance, shapeSettings);
                }
                // The general setting is read in place, and only when its wrapper has an element
                // child; otherwise the current general setting is left as it is.
                insEle = xmlEle["generalSetting"];
                if (insEle != null)
                    insEle = insEle.FirstChild as System.Xml.XmlElement;
                if (insEle != null) {
                    FepShapeSettings.GeneralSetting.FromXml(insEle, cnt);
                }
            }
            /// <summary>
            /// Writes the four parts in the same order and under the same element names that
            /// FromXml reads back.
            /// </summary>
            public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
            {
                XmlFepToolkit.ToChildElement(xmlEle, cnt, "defMeasureSetting", FepShapeSettings.DefaultMeasureSetting);
                XmlToolkit.ToChildElement(xmlEle, cnt, "metricInstance", FepShapeSettings.MetricInstance);
                XmlToolkit.ToChildElement(xmlEle, cnt, "imperialInstance", FepShapeSettings.ImperialInstance);
                XmlToolkit.ToChildElement(xmlEle, cnt, "generalSetting", FepShapeSettings.GeneralSetting);
            }
        }
        #endregion
    }
}
