/*
 * Holds a drawing's fixed tolerances and its editable defaults for new layers, rooms, walls,
 * doors, windows, elevations and stairs, and stores them as attributes on one XML element. Most
 * editable properties limit their input in the setter, for example to at least NoneZeroLen, to an
 * absolute value, or to a range. FromXml assigns fields directly, so only the stair step count
 * passes through its setter's limit when loading. The layer name and room label prefix fall back
 * from the instance value to a static value shared by all instances, then to a fixed literal.
 */
using System;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
  public abstract class ShapeSettings : IXmlable
  {
    #region GlobalSetting
    /// <summary>
    /// Exposed as Precision. This field and the other readonly tolerances below are not written by
    /// ToXml or read by FromXml, so every instance keeps its initial values.
    /// </summary>
    protected readonly int _coordDigits = 5;
    /// <summary>
    /// Global length tolerance.
    /// </summary>
    protected readonly double _coordTolerance = 1e-05;
    /// <summary>
    /// Global angle tolerance.
    /// </summary>
    protected readonly double _dockLineRadianTolerance = GeoMath.DegreeToRadian(5);
    /// <summary>
    /// Exposed through DockLineDistanceTolerance and, like the angle tolerance above, fixed once
    /// the instance is built.
    /// </summary>
    protected readonly double _dockLineDistanceTolerance = 50;
    /// <summary>
    /// Minimal width of wall layer
    /// </summary>
    protected readonly double _minWallLayerSize = 1;
    /// <summary>
    /// Minimal corner extend out or in.
    /// </summary>
    protected readonly double _minWallLayerBorderLen = 1;

    /// <summary>
    /// 図面スナップ幅
    /// </summary>
    protected PrecisionDouble _drawingSnap = new PrecisionDouble(0, LengthPrecision.Centimeter);

    public int Precision { get { return _coordDigits; } }
    public double LengthTolerance { get { return _coordTolerance; } }
    public double DockLineRadianTolerance { get { return _dockLineRadianTolerance; } }
    public double DockLineDistanceTolerance { get { return _dockLineDistanceTolerance; } }
    public double MinWallLayerSize { get { return _minWallLayerSize; } }
    public double MinWallLayerBorderLen { get { return _minWallLayerBorderLen; } }
    /// <summary>
    /// The setter passes the value through GetMax against default(PrecisionDouble), the same
    /// pattern the door, window and stair setters use with NoneZeroLen.
    /// </summary>
    public PrecisionDouble DrawingSnap { get { return _drawingSnap; } set { _drawingSnap = value.GetMax(default(PrecisionDouble)); } }
    #endregion

    #region DefaultLayerSetting
    /// <summary>
    /// 新規図面作成時、最初に作るレイヤーの名称
    /// </summary>
    protected string _defLayerName;
    public string DefaultLayerName
    {
      // If no instance name is set, the static SysLayerName is used, and that falls back to "Main
      // Floor" in turn.
      get { return string.IsNullOrEmpty(_defLayerName) ? SysLayerName : _defLayerName; }
      // A null or empty value is ignored, so this property cannot clear a name once it is set.
      // FromXml writes the field directly and is not limited this way.
      set { if (string.IsNullOrEmpty(value)) return; _defLayerName = value; }
    }
    private static string _sysDefLayerName;
    public static string SysLayerName
    {
      // This value is static, so setting it changes the fallback for every instance whose own name
      // is empty.
      get { return string.IsNullOrEmpty(_sysDefLayerName) ? "Main Floor" : _sysDefLayerName; }
      set { _sysDefLayerName = value; }
    }
    /// <summary>
    /// Each side starts at 2000 * 100 = 200000.
    /// </summary>
    protected Size2d _defLayerSize = new Size2d(2000 * 100, 2000 * 100);
    public Size2d DefaultLayerSize
    {
      get { return _defLayerSize; }
      set
      {
        // Each side is raised to at least 10000 on its own. For example, 5000 x 250000 is stored
        // as 10000 x 250000.
        var w = Math.Max(10000, value.Width);
        var h = Math.Max(10000, value.Height);
        _defLayerSize = new Size2d(w, h);
      }
    }

    protected string _defRoomLabelPrefix;
    public string DefaultRoomLabelPrefix
    {
      // The fallback works the same way as DefaultLayerName: the instance prefix, then
      // SysRoomLabelPrefix, then "Rm".
      get { return string.IsNullOrEmpty(_defRoomLabelPrefix) ? SysRoomLabelPrefix : _defRoomLabelPrefix; }
      set { if (string.IsNullOrEmpty(value)) return; _defRoomLabelPrefix = value; }
    }
    private static string _sysDefRoomLabelPrefix;
    public static string SysRoomLabelPrefix
    {
      get { return string.IsNullOrEmpty(_sysDefRoomLabelPrefix) ? "Rm" : _sysDefRoomLabelPrefix; }
      set { _sysDefRoomLabelPrefix = value; }
    }

    protected PrecisionDouble _defWallHeight = new PrecisionDouble(3000, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultWallHeight { get { return _defWallHeight; } set { _defWallHeight = value; } }
    protected PrecisionDouble _defWallThickness = new PrecisionDouble(120, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultWallThickness { get { return _defWallThickness; } set { _defWallThickness = value; } }
    #endregion
    #region DoorLayer
    protected PrecisionDouble _defDoorWidth = new PrecisionDouble(900, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultDoorWidth { get { return _defDoorWidth; } set { _defDoorWidth = value.GetMax(NoneZeroLen); } }
    /// <summary>
    /// The floor depends on Measure.CurrentSystem at the time a setter runs. Under Imperial it is
    /// 25.4, and otherwise 10, both with Centimeter precision.
    /// </summary>
    private PrecisionDouble NoneZeroLen
    {
      get
      {
        switch (Measure.CurrentSystem)
        {
          case MeasureSystem.Imperial:
            return new PrecisionDouble(25.4, LengthPrecision.Centimeter);
          default:
            return new PrecisionDouble(10, LengthPrecision.Centimeter);
        }
      }
    }
    protected PrecisionDouble _defDoorHeight = new PrecisionDouble(2100, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultDoorHeight { get { return _defDoorHeight; } set { _defDoorHeight = value.GetMax(NoneZeroLen); } }
    protected DoorStyle _defDoorStyle = DoorStyle.Common;
    public DoorStyle DefaultDoorStyle { get { return _defDoorStyle; } set { _defDoorStyle = value; } }
    /// <summary>
    /// Left or Right
    /// </summary>
    protected bool _defDoorOpenLeft = false;
    public bool DefaultDoorOpenLeft { get { return _defDoorOpenLeft; } set { _defDoorOpenLeft = value; } }
    /// <summary>
    /// In or Out
    /// </summary>
    protected bool _defDoorOpenIn = true;
    public bool DefaultDoorOpenIn { get { return _defDoorOpenIn; } set { _defDoorOpenIn = value; } }
    protected bool _defDoorIgnoreFloorArea = false;
    public bool DefaultDoorIgnoreFloorArea { get { return _defDoorIgnoreFloorArea; } set { _defDoorIgnoreFloorArea = value; } }
    #endregion
    #region WindowLayer
    protected PrecisionDouble _defWindowWidth = new PrecisionDouble(1200, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultWindowWidth { get { return _defWindowWidth; } set { _defWindowWidth = value.GetMax(NoneZeroLen); } }
    protected PrecisionDouble _defWindowHeight = new PrecisionDouble(900, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultWindowHeight { get { return _defWindowHeight; } set { _defWindowHeight = value.GetMax(NoneZeroLen); } }
    protected PrecisionDouble _defWindowAltitude = new PrecisionDouble(900, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultWindowAltitude { get { return _defWindowAltitude; } set { _defWindowAltitude = value; } }
    protected bool _defWindowIgnoreFloorArea = true;
    public bool DefaultWindowIgnoreFloorArea { get { return _defWindowIgnoreFloorArea; } set { _defWindowIgnoreFloorArea = value; } }
    #endregion
    #region ElevationLayer
    protected PrecisionDouble _defElevationHeight = new PrecisionDouble(900, LengthPrecision.Centimeter);
    /// <summary>
    /// Only the sign is removed, so a height of zero is accepted here.
    /// </summary>
    public PrecisionDouble DefaultElevationHeight { get { return _defElevationHeight; } set { _defElevationHeight = value.Abs; } }
    #endregion ElevationLayer
    #region StairLayer
    protected PrecisionDouble _defStairWidth = new PrecisionDouble(1050, LengthPrecision.Centimeter);
    /// <summary>
    /// The sign is removed first and then the floor is applied. For example, -5 becomes 5 and is
    /// then raised to NoneZeroLen.
    /// </summary>
    public PrecisionDouble DefaultStairWidth { get { return _defStairWidth; } set { _defStairWidth = value.Abs.GetMax(NoneZeroLen); } }
    protected PrecisionDouble _defTreadWidth = new PrecisionDouble(280, LengthPrecision.Centimeter);
    public PrecisionDouble DefaultStairTreadWidth { get { return _defTreadWidth; } set { _defTreadWidth = value.Abs.GetMax(NoneZeroLen); } }
    protected PrecisionDouble _defRiserHeight = new PrecisionDouble(160, LengthPrecision.Centimeter);
    /// <summary>
    /// Unlike tread and stair width, the riser height has no NoneZeroLen floor, only Abs.
    /// </summary>
    public PrecisionDouble DefaultStairRiserHeight { get { return _defRiserHeight; } set { _defRiserHeight = value.Abs; } }
    protected const int s_defStairStepCount = 8;
    protected int _defStairStepCount = s_defStairStepCount;
    /// <summary>
    /// The count is limited to the range 1 to 100. For example, 0 is stored as 1 and 250 is stored
    /// as 100.
    /// </summary>
    public int DefaultStairStepCount { get { return _defStairStepCount; } set { value = Math.Max(1, value); value = Math.Min(100, value); _defStairStepCount = value; } }
    #endregion

    #region IXmlable Members

    /// <summary>
    /// When a length, bool or door style attribute is missing, the field keeps its current value.
    /// The layer name and prefix instead take whatever XmlToolkit.GetAttribute returns, and their
    /// getters cover an empty result.
    /// </summary>
    public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
    {
      // Snap uses XmlGeoToolkit directly, so it does not get the plain-millimeter fallback that
      // GetLengthAttribute gives.
      _drawingSnap = XmlGeoToolkit.GetPrecisionDoubleAttribute(xmlEle, "drawingSnap", _drawingSnap);

      _defLayerName = XmlToolkit.GetAttribute(xmlEle, "defLayerName");
      _defLayerSize = XmlGeoToolkit.GetSize2dAttribute(xmlEle, "defLayerSize", _defLayerSize);
      _defRoomLabelPrefix = XmlToolkit.GetAttribute(xmlEle, "defRoomLabelPrefix");

      _defWallHeight = GetLengthAttribute(xmlEle, "defWallHeight", _defWallHeight);
      _defWallThickness = GetLengthAttribute(xmlEle, "defWallThickness", _defWallThickness);

      _defDoorWidth = GetLengthAttribute(xmlEle, "defDoorWidth", _defDoorWidth);
      _defDoorHeight = GetLengthAttribute(xmlEle, "defDoorHeight", _defDoorHeight);
      // The style is stored as its integer value, which matches how ToXml writes it.
      _defDoorStyle = (DoorStyle)xmlEle.GetInt32Attribute("defDoorStyle", (int)_defDoorStyle);
      _defDoorOpenLeft = xmlEle.GetBoolAttribute("defDoorOpenLeft", _defDoorOpenLeft);
      _defDoorOpenIn = xmlEle.GetBoolAttribute("defDoorOpenIn", _defDoorOpenIn);
      _defDoorIgnoreFloorArea = xmlEle.GetBoolAttribute("defDoorIgnoreFloorArea", _defDoorIgnoreFloorArea);

      _defWindowWidth = GetLengthAttribute(xmlEle, "defWindowWidth", _defWindowWidth);
      _defWindowHeight = GetLengthAttribute(xmlEle, "defWindowHeight", _defWindowHeight);
      _defWindowAltitude = GetLengthAttribute(xmlEle, "defWindowAltitude", _defWindowAltitude);
      _defWindowIgnoreFloorArea = xmlEle.GetBoolAttribute("defWindowIgnoreFloorArea", _defWindowIgnoreFloorArea);

      _defElevationHeight = GetLengthAttribute(xmlEle, "defElevationHeight", _defElevationHeight);

      _defStairWidth = GetLengthAttribute(xmlEle, "defStairWidth", _defStairWidth);
      _defTreadWidth = GetLengthAttribute(xmlEle, "defTreadWidth", _defTreadWidth);
      _defRiserHeight = GetLengthAttribute(xmlEle, "defRiserHeight", _defRiserHeight);
      // The step count goes through the property, so a loaded value is limited to 1..100. If the
      // attribute is missing, it resets to 8 instead of keeping the current count.
      DefaultStairStepCount = xmlEle.GetInt32Attribute("defStairStepCount", s_defStairStepCount);
    }
    /// <summary>
    /// The attribute is first read in PrecisionDouble form. If that fails, a plain number is taken
    /// as millimeters, so "900" becomes 900 with Millimeter precision. If neither form is present,
    /// def is returned unchanged.
    /// </summary>
    private PrecisionDouble GetLengthAttribute(XmlElement xmlEle, string name, PrecisionDouble def)
    {
      var v1 = XmlGeoToolkit.GetAttributeAsPrecisionDouble(xmlEle, name);
      if (v1.HasValue) return v1.Value;
      var v2 = xmlEle.GetAttributeAsDouble(name);
      if (v2.HasValue) return new PrecisionDouble(v2.Value, LengthPrecision.Millimeter);
      return def;
    }
    /// <summary>
    /// Raw fields are written, not property values, so an unset layer name or prefix is stored as
    /// its field value and not as the fallback shown by the getter.
    /// </summary>
    public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
    {
      XmlGeoToolkit.SetAttribute(xmlEle, "drawingSnap", _drawingSnap);

      XmlToolkit.SetAttribute(xmlEle, "defLayerName", _defLayerName);
      XmlGeoToolkit.SetAttribute(xmlEle, "defLayerSize", _defLayerSize);
      XmlToolkit.SetAttribute(xmlEle, "defRoomLabelPrefix", _defRoomLabelPrefix);

      XmlGeoToolkit.SetAttribute(xmlEle, "defWallHeight", _defWallHeight);
      XmlGeoToolkit.SetAttribute(xmlEle, "defWallThickness", _defWallThickness);

      XmlGeoToolkit.SetAttribute(xmlEle, "defDoorWidth", _defDoorWidth);
      XmlGeoToolkit.SetAttribute(xmlEle, "defDoorHeight", _defDoorHeight);
      xmlEle.SetAttribute("defDoorStyle", (int)_defDoorStyle);
      xmlEle.SetAttribute("defDoorOpenLeft", _defDoorOpenLeft);
      xmlEle.SetAttribute("defDoorOpenIn", _defDoorOpenIn);
      xmlEle.SetAttribute("defDoorIgnoreFloorArea", _defDoorIgnoreFloorArea);

      XmlGeoToolkit.SetAttribute(xmlEle, "defWindowWidth", _defWindowWidth);
      XmlGeoToolkit.SetAttribute(xmlEle, "defWindowHeight", _defWindowHeight);
      XmlGeoToolkit.SetAttribute(xmlEle, "defWindowAltitude", _defWindowAltitude);
      xmlEle.SetAttribute("defWindowIgnoreFloorArea", _defWindowIgnoreFloorArea);

      XmlGeoToolkit.SetAttribute(xmlEle, "defElevationHeight", _defElevationHeight);

      XmlGeoToolkit.SetAttribute(xmlEle, "defStairWidth", _defStairWidth);
      XmlGeoToolkit.SetAttribute(xmlEle, "defTreadWidth", _defTreadWidth);
      XmlGeoToolkit.SetAttribute(xmlEle, "defRiserHeight", _defRiserHeight);
      // The constant 8 is passed as the extra argument, which is the same value FromXml uses when
      // this attribute is missing.
      xmlEle.SetAttribute("defStairStepCount", _defStairStepCount, s_defStairStepCount);
    }
    #endregion IXmlable Members
  }
}
