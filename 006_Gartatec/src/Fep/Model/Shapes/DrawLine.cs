/*
 * Defines a line shape that carries drawing attributes (thickness, two colours, a show-length flag
 * and an untyped draw-data slot) on top of the geometry it inherits from FrameLine. Each attribute
 * lives in a ShapeValueSt wrapper and has the same group of setters: a plain one, one with a
 * logOwnerWarning flag, and a lazy one. Each of these passes the owner and a delegate to a private
 * *_ValueInner method, so the wrapper decides when the stored value is written. The public
 * properties read the wrappers directly and write through the plain setters. Thickness, colours
 * and the flag are saved to and loaded from XML attributes; draw data is not.
 */
namespace Gartatec.Fep.Model.Shapes {
using System;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
[Xmlable("DrawLine", IsUnique = true)]
public class DrawLine : FrameLine, IDrawLine {
  /// <summary>
  /// Untyped per-line drawing payload. It has no default value, and FromXml and ToXml never touch
  /// it.
  /// </summary>
  private ShapeValueSt<object> _drawData;  
  protected  void SetDrawData (object value){
    SetDrawData (value, true);
    }
  protected  void SetDrawData (object value, bool logOwnerWarning){
    _drawData.SetValue(this, new SetShapeValue<object>(this.SetDrawData_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetDrawDataLazy (object value, bool logOwnerWarning){
    _drawData.SetLazyValue(this, new SetShapeValue<object>(this.SetDrawData_ValueInner) , value, logOwnerWarning);
    }
  /// <summary>
  /// Only the wrapper calls this delegate target, so every public write reaches storage through
  /// SetValue or SetLazyValue.
  /// </summary>
  private  void SetDrawData_ValueInner(object value){
    _drawData.SetValueInner(value);
    }
  
  private ShapeValueSt<double> _thickness;  
  protected  void SetThickness (double value){
    SetThickness (value, true);
    }
  protected  void SetThickness (double value, bool logOwnerWarning){
    _thickness.SetValue(this, new SetShapeValue<double>(this.SetThickness_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetThicknessLazy (double value, bool logOwnerWarning){
    _thickness.SetLazyValue(this, new SetShapeValue<double>(this.SetThickness_ValueInner) , value, logOwnerWarning);
    }
  private  void SetThickness_ValueInner(double value){
    _thickness.SetValueInner(value);
    }
  
  
  
  private ShapeValueSt<UInt32> _color1;  
  protected  void SetColor1 (UInt32 value){
    SetColor1 (value, true);
    }
  protected  void SetColor1 (UInt32 value, bool logOwnerWarning){
    _color1.SetValue(this, new SetShapeValue<UInt32>(this.SetColor1_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetColor1Lazy (UInt32 value, bool logOwnerWarning){
    _color1.SetLazyValue(this, new SetShapeValue<UInt32>(this.SetColor1_ValueInner) , value, logOwnerWarning);
    }
  private  void SetColor1_ValueInner(UInt32 value){
    _color1.SetValueInner(value);
    }
  
  private ShapeValueSt<UInt32> _color2;  
  protected  void SetColor2 (UInt32 value){
    SetColor2 (value, true);
    }
  protected  void SetColor2 (UInt32 value, bool logOwnerWarning){
    _color2.SetValue(this, new SetShapeValue<UInt32>(this.SetColor2_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetColor2Lazy (UInt32 value, bool logOwnerWarning){
    _color2.SetLazyValue(this, new SetShapeValue<UInt32>(this.SetColor2_ValueInner) , value, logOwnerWarning);
    }
  private  void SetColor2_ValueInner(UInt32 value){
    _color2.SetValueInner(value);
    }
  
  private ShapeValueSt<bool> _showLength;  
  protected  void SetShowLength (bool value){
    SetShowLength (value, true);
    }
  protected  void SetShowLength (bool value, bool logOwnerWarning){
    _showLength.SetValue(this, new SetShapeValue<bool>(this.SetShowLength_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetShowLengthLazy (bool value, bool logOwnerWarning){
    _showLength.SetLazyValue(this, new SetShapeValue<bool>(this.SetShowLength_ValueInner) , value, logOwnerWarning);
    }
  private  void SetShowLength_ValueInner(bool value){
    _showLength.SetValueInner(value);
    }
  
  public DrawLine () {


    Init();
  }
  public DrawLine (Point2d from, Point2d to) : base (from, to) {
    Init();    
  }
  public DrawLine (Line2dAbs rhs) : base (rhs) {
    Init();    
  }

  /// <summary>
  /// Every constructor calls this, so each wrapper exists before any setter or property touches it.
  /// These defaults also become the fallbacks in FromXml when an attribute is missing.
  /// </summary>
  private void Init() {


    _drawData = new ShapeValueSt<object>();
    
    _thickness = new ShapeValueSt<double>(0.5D);
    _color1 = new ShapeValueSt<UInt32>(0xff000000);
    _color2 = new ShapeValueSt<UInt32>(0xffffffff);
    _showLength = new ShapeValueSt<bool>(false);
  }
  
  public override ShapeType ShapeType {
    get { return ShapeType.DrawLine; }
  }

  public object DrawData {
    get { return _drawData.Value; }
    set { SetDrawData (value); }
  }
  public double LineThickness {
    get { return _thickness; }
    set {
      // A new value that is geometrically equal to the current one returns early, so no set or
      // owner notification happens for a near-identical thickness. The colour and flag setters
      // have no such check.
      if (GeoMath.AreGeoEqual(_thickness, value))
        return;
      SetThickness (value);
    }
  }

  public UInt32 LineColor1 {
    get { return _color1; }
    set { SetColor1 (value); }
  }

  public UInt32 LineColor2 {
    get { return _color2; }
    set { SetColor2 (value); }
  }

  public bool ShowLength {
    get { return _showLength; }
    set { SetShowLength(value); }
  }
  public override bool Traverse(IShapeEnumerator se) {
    // A skipped line returns false, so the caller's traversal carries on to the next shape.
    if (se.Skip (this)) return false;
    se.OnEnter(this, typeof(IDrawLine));
    try {
    // A true result from the base traversal means the enumerator asked to stop, and that result is
    // passed up unchanged.
    if (base.Traverse(se))
       return true;
    } finally {
    // Runs even when the base returns true or throws, so every OnEnter is paired with an OnLeave.
    se.OnLeave(this, typeof(IDrawLine));
    }    
    
    return false;
  }
  

  public override void FromXml(XmlElement xmlEle, IXmlContext cnt) {
    // The base class reads its own geometry first, and then this class reads its attributes.
    base.FromXml(xmlEle, cnt);
    
    // The current value is the fallback, so a missing "thickness" attribute keeps the existing
    // thickness. On a freshly built line that is the 0.5 set in Init.
    SetThickness(xmlEle.GetDoubleAttribute ("thickness", _thickness.Value));
    
    
    SetColor1(xmlEle.GetUInt32Attribute ("color1", _color1.Value));
    SetColor2(xmlEle.GetUInt32Attribute ("color2", _color2.Value));
    SetShowLength(xmlEle.GetBoolAttribute ("showLength", _showLength.Value));         
    
  }
  public override void ToXml(XmlElement xmlEle, IXmlContext cnt) {
    base.ToXml(xmlEle, cnt);
    
    // The attribute names written here must match the ones FromXml reads, so that a saved line
    // loads back with the same values.
    xmlEle.SetAttribute ("thickness", _thickness.Value);
    
    
    xmlEle.SetAttribute ("color1", _color1.Value);
    xmlEle.SetAttribute ("color2", _color2.Value);
    xmlEle.SetAttribute
      ("showLength", _showLength.Value);       
    
  }
  }}
