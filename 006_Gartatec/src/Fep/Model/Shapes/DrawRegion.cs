/*
 * Defines a drawn area made of one outer DrawPolygon frame plus any number of DrawPolygon holes,
 * together with fill, hole and texture styling, a label and its position, and an active flag. Like
 * DrawLine, each styled value sits in a ShapeValueSt wrapper that is written through plain,
 * logging and lazy setters, which all route to a private *_ValueInner method. Holes are stored
 * once, in a list owned by the region. They are exposed to the base class as Polygon2dObj through
 * a converting view over that list. Traversal, the DrawLines sequence and the bulk line-styling
 * methods all work on the line shapes of the frame and the holes. FromXml rebuilds the frame,
 * holes and attributes, then clears the cached draw object and raises a change notification.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.ComponentModel;
namespace Gartatec.Fep.Model.Shapes {
[Xmlable("DrawRegion", IsUnique = true)]
internal class DrawRegion : ShapeRegion2dObj, IDrawRegion {
  private DrawPolygon _frame;
  /// <summary>
  /// Holes are owned by this region. The list is created with the region as its owner and is filled
  /// by AddHole or FromXml.
  /// </summary>
  private readonly ShapeDataList<DrawPolygon> _holes;
  /// <summary>
  /// A converting view over _holes, so the base class can see the holes as Polygon2dObj while they
  /// are stored only once.
  /// </summary>
  private readonly ListConverter<Polygon2dObj, DrawPolygon> _polygon2dObjHoles; 
  protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);  
  protected  void SetIsActive (bool value){
    SetIsActive (value, true);
    }
  protected  void SetIsActive (bool value, bool logOwnerWarning){
    _isActive.SetValue(this, new SetShapeValue<bool>(this.SetIsActive_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetIsActiveLazy (bool value, bool logOwnerWarning){
    _isActive.SetLazyValue(this, new SetShapeValue<bool>(this.SetIsActive_ValueInner) , value, logOwnerWarning);
    }
  private  void SetIsActive_ValueInner(bool value){
    _isActive.SetValueInner(value);
    }
  
  
  
  
  
  
  protected ShapeValueSt<string> _label = new ShapeValueSt<string>(String.Empty);  
  protected  void SetLabel (string value){
    SetLabel (value, true);
    }
  protected  void SetLabel (string value, bool logOwnerWarning){
    _label.SetValue(this, new SetShapeValue<string>(this.SetLabel_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetLabelLazy (string value, bool logOwnerWarning){
    _label.SetLazyValue(this, new SetShapeValue<string>(this.SetLabel_ValueInner) , value, logOwnerWarning);
    }
  private  void SetLabel_ValueInner(string value){
    // A null label is stored as an empty string, so Label never returns null through this path.
    value = value == null ? String.Empty : value;
    _label.SetValueInner(value);
    }
  
  protected ShapeValueSt<Point2d> _labelPos = new ShapeValueSt<Point2d>();  
  protected  void SetLabelPos (Point2d value){
    SetLabelPos (value, true);
    }
  protected  void SetLabelPos (Point2d value, bool logOwnerWarning){
    _labelPos.SetValue(this, new SetShapeValue<Point2d>(this.SetLabelPos_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetLabelPosLazy (Point2d value, bool logOwnerWarning){
    _labelPos.SetLazyValue(this, new SetShapeValue<Point2d>(this.SetLabelPos_ValueInner) , value, logOwnerWarning);
    }
  private  void SetLabelPos_ValueInner(Point2d value){
    _labelPos.SetValueInner(value);
    }
  private ShapeValueSt<Object> _drawData;  
  
  protected  void SetDrawData (Object value){
    SetDrawData (value, true);
    }
  protected  void SetDrawData (Object value, bool logOwnerWarning){
    _drawData.SetValue(this, new SetShapeValue<Object>(this.SetDrawData_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetDrawDataLazy (Object value, bool logOwnerWarning){
    _drawData.SetLazyValue(this, new SetShapeValue<Object>(this.SetDrawData_ValueInner) , value, logOwnerWarning);
    }
  private  void SetDrawData_ValueInner(Object value){
    _drawData.SetValueInner(value);
    }
  private ShapeValueSt<UInt32> _fillColor;  
  
  
  
  protected  void SetFillColor (UInt32 value){
    SetFillColor (value, true);
    }
  protected  void SetFillColor (UInt32 value, bool logOwnerWarning){
    _fillColor.SetValue(this, new SetShapeValue<UInt32>(this.SetFillColor_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetFillColorLazy (UInt32 value, bool logOwnerWarning){
    _fillColor.SetLazyValue(this, new SetShapeValue<UInt32>(this.SetFillColor_ValueInner) , value, logOwnerWarning);
    }
  private  void SetFillColor_ValueInner(UInt32 value){
    _fillColor.SetValueInner(value);
    }
  private ShapeValueSt<UInt32> _holeColor;  
  
  
  
  protected  void SetHoleColor (UInt32 value){
    SetHoleColor (value, true);
    }
  protected  void SetHoleColor (UInt32 value, bool logOwnerWarning){
    _holeColor.SetValue(this, new SetShapeValue<UInt32>(this.SetHoleColor_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetHoleColorLazy (UInt32 value, bool logOwnerWarning){
    _holeColor.SetLazyValue(this, new SetShapeValue<UInt32>(this.SetHoleColor_ValueInner) , value, logOwnerWarning);
    }
  private  void SetHoleColor_ValueInner(UInt32 value){
    _holeColor.SetValueInner(value);
    }
  private ShapeValueSt<String> _textureFile;  
  
  
  
  protected  void SetTextureFile (String value){
    SetTextureFile (value, true);
    }
  protected  void SetTextureFile (String value, bool logOwnerWarning){
    _textureFile.SetValue(this, new SetShapeValue<String>(this.SetTextureFile_ValueInner) , value, logOwnerWarning);
    }
  protected  void SetTextureFileLazy (String value, bool logOwnerWarning){
    _textureFile.SetLazyValue(this, new SetShapeValue<String>(this.SetTextureFile_ValueInner) , value, logOwnerWarning);
    }
  private  void SetTextureFile_ValueInner(String value){
    _textureFile.SetValueInner(value);
    }
  
  /// <summary>
  /// The frame is not created here. The public constructor or FromXml assigns it, and until then
  /// Clear, Lines, DrawLines and Traverse have no frame to work on.
  /// </summary>
  protected DrawRegion () {
    _holes = new ShapeDataList<DrawPolygon>(this);
    _polygon2dObjHoles = new ListConverter<Polygon2dObj, DrawPolygon>(_holes);
    // Unlike the other wrappers, this one is built with the region passed in rather than a default
    // value.
    _drawData = new ShapeValueSt<Object>(this);
    _fillColor = new ShapeValueSt<UInt32>(0xffffffff);    
    _holeColor = new ShapeValueSt<UInt32>(0xffffffff);
    
    
    
  }
  public DrawRegion (Polygon2dObj rhs, bool copyLineData): this() {
    // The source polygon is wrapped in a new DrawPolygon owned by this region. copyLineData is
    // passed through to that constructor.
    _frame = new DrawPolygon(this, rhs, copyLineData);
  }
  public override Polygon2dObj Frame { get { return _frame; } }
  protected override IList<Polygon2dObj> Holes { get {return _polygon2dObjHoles;} }
  public override void Clear() {
    _frame.Clear();
    _holes.Clear();
  }
  public override IList<Line2dObj> Lines { get { return _frame.Lines; } }
  /// <summary>
  /// A new info object is built on every read, so it reflects the current frame and holes.
  /// </summary>
  public override Poly2dInfo PolyInfo { get { return new Region2dObjInfo(this); } }
  
  public void AddHole(Polygon2dObj hole, bool checkClockwise, bool copyLineData) {
    // ModelShape is this region, so the model is the one the region currently belongs to. It is
    // null when the region is not in a model, and then no change notifications are sent.
    var model = ModelShape != null ? ModelShape.Model : null;
    
    // OnShapeChanging and OnShapeChanged bracket the list change, so the model is told before and
    // after the hole is added.
    if (model != null) model.OnShapeChanging (ModelShape);      
    var ph = new DrawPolygon(this, hole, copyLineData);
    // When checkClockwise is true, the copy is reoriented before it is stored. The caller's
    // polygon is left as it was.
    if (checkClockwise) ph.MakeClockwise();
    _holes.Add(ph);
    if (model != null) model.OnShapeChanged(ModelShape);
  }
  /// <summary>
  /// The base overload always adds the hole without copying line data.
  /// </summary>
  public override void AddHole(Polygon2dObj hole, bool checkClockwise) { AddHole(hole, checkClockwise, false); }
  public override IShape ModelShape { get { return this;  } }
  public Polygon2dObj GeoRegion { get { return this; } }
  public new event PropertyChangedEventHandler PropertyChanged;
  protected void OnPropertyChanged(String name) {
    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
  }
  public virtual ShapeType ShapeType {
    get { return ShapeType.DrawRegion; } }
  public GeoType GeoType { get { return GeoType.Area; } } 
  public virtual bool Traverse(IShapeEnumerator se) {
    if (se.Skip (this)) return false;
    se.OnEnter(this, typeof(IDrawRegion));
    try {
    // A true result from EnumrateShape stops the traversal before any line is visited. After that
    // the lines of every hole are visited first, in list order, and the frame's lines last.
    if (se.EnumrateShape(this)) return true;
    for (int i = 0; i < _holes.Count; i++) {
      if (Shape.TraverseShapes(_holes[i].DrawLines, se)) return true;
      }
    if (Shape.TraverseShapes(_frame.DrawLines, se)) return true;
    } finally {
    // Runs on every exit after OnEnter, including an early stop or an exception, so the
    // enumerator's enter and leave calls stay paired.
    se.OnLeave(this, typeof(IDrawRegion));
    }    
    return false;
  }

  private IShape _parent;
  /// <summary>
  /// Storage and reparenting are left to the shared Shape helpers, which work on the private field
  /// by reference.
  /// </summary>
  public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
  public IModel Model { get { return Shape.GetModel(this);  } }
  private bool _everInModel = false;
  public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }
  public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt) {
    ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
    // A missing "isActive" attribute makes the region active. A missing "labelPos" attribute gives
    // a default Point2d.
    SetIsActive (xmlEle.GetBoolAttribute ("isActive", true));
    SetLabel (XmlToolkit.GetAttribute(xmlEle, "label"));
    SetLabelPos(xmlEle.GetPoint2dAttribute("labelPos", new Point2d()));

    
    _frame = xmlEle.FromChildElement(cnt, "frame") as DrawPolygon;
    // A document with no frame element gets an empty frame, so later frame access finds an object.
    // A loaded frame is given its back-reference to this region.
    if (_frame == null)
      _frame = new DrawPolygon(this);
    else
      _frame.DrawRegion = this;
    // Hole polygons are read straight into the owned list, so the converting view sees them
    // without any extra step.
    xmlEle.FromChildElement(cnt, "holes", _holes);
    SetFillColor(xmlEle.GetUInt32Attribute("fillColor", _fillColor.Value));
    SetHoleColor(xmlEle.GetUInt32Attribute("holeColor", _holeColor.Value));
    
    
    
    // The texture path is resolved through the image resolver, because ToXml writes the texture as
    // a referenced image file.
    SetTextureFile(xmlEle.GetUnzippedPathFromAttribute(cnt, "textureFile", Shape.XmlUnzipImageResolver));
    // The cached draw object is cleared and a change is raised with a null name, which by the
    // INotifyPropertyChanged convention means every property may have changed.
    _drawObj = null;
    OnPropertyChanged(null);
  }
  public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt) {
    XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
    xmlEle.SetAttribute("isActive", _isActive.Value, true);
    XmlToolkit.SetAttribute(xmlEle, "label", _label.Value);
    xmlEle.SetAttribute("labelPos", _labelPos.Value);
    xmlEle.ToChildElement(cnt, "frame", _frame, null);
    xmlEle.ToChildElement(cnt, "holes", _holes, null);
    xmlEle.SetAttribute("fillColor", _fillColor);
    xmlEle.SetAttribute("holeColor", _holeColor);
    
    
    
    // The texture is written as a referenced image file in the "Textures" group rather than as a
    // plain path. DrawData and DrawObj are not saved.
    xmlEle.SetReferencedFileAttribute(cnt, "textureFile", _textureFile, "Textures", String.Empty, RefFileType.Image);
  }
  public Object DrawData { get { return _drawData.Value; } set { SetDrawData(value); } }
  
  
  public UInt32 FillColor {
    get { return _fillColor; }
    set { SetFillColor(value); }
  }
  public UInt32 HoleColor {
    get { return _holeColor; }
    set { SetHoleColor(value); }
  }
  
  
  
  
  public String TextureFile {
    get { return _textureFile; }
    set { SetTextureFile(value); }
  }
  public string ShapeId { get; set; }
  
  /// <summary>
  /// This region takes no part in phasing or duplication. Phase is always empty, Duplication is
  /// always 1, and both setters ignore what they are given.
  /// </summary>
  public bool IsPhaseable { get { return false; } }
  public string Phase { get { return String.Empty; } set { } }
  public int Duplication { get { return 1; } set { } }
  public bool IsActive {
    get { return _isActive.Value; }
    set { SetIsActive(value); }
  }
  public string Label {
    get { return _label.Value; }
    set { SetLabel(value); }
  }
  public bool IsLabelEditable { get { return false; } }
  
  public Point2d LabelPosition {
    get { return _labelPos.Value; }
    set { SetLabelPos(value); }
  }
  
  
  
  /// <summary>
  /// Moves the label a quarter of the bounding width along x and a quarter of the height back along
  /// y, starting from the top-left corner. For example, TopLeft (0,10) with width 8 and height 4
  /// gives (2,9). The position is set through LabelPosition, so it goes through the normal
  /// label-position setter.
  /// </summary>
  public void UpdateLabelPos() {
    var r = GeoRegion.BoundingRect;
    var p = r.TopLeft;
    p += new Vector2d(r.Width / 4, -r.Height / 4);
    LabelPosition = p;
  }

  /// <summary>
  /// Yields lazily: all frame lines first, then the lines of each hole in list order. The sequence
  /// therefore reflects the holes present at the time it is enumerated.
  /// </summary>
  public IEnumerable<IDrawLine> DrawLines { get {
    foreach (var l in _frame.DrawLines) yield return l;
    foreach (var h in _holes)
      foreach (var l in h.DrawLines) yield return l;
  } }
  /// <summary>
  /// Both colours are set on every frame and hole line, through each line's property setters.
  /// </summary>
  public void SetLinesColor(UInt32 clr1, UInt32 clr2) {
    foreach (var l in DrawLines) {
      l.LineColor1 = clr1;
      l.LineColor2 = clr2;
      }
  }
  public void SetLinesThickness(double thickness) {
    // Each line's thickness setter skips values that are geometrically equal to its current one,
    // so only lines whose thickness actually differs are updated.
    foreach (var l in DrawLines) l.LineThickness = thickness;
    }
  /// <summary>
  /// Cached drawing object. Only its property writes it, apart from FromXml, which resets it to
  /// null after a load.
  /// </summary>
  private Object _drawObj;
  
  
  public Object DrawObj {
    get { return _drawObj; }
    set { _drawObj = value; }
  }
  }
}
