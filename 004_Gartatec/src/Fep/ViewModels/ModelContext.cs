/*
 * Wraps an IModel for the view layer, keeping one LayerContext per model layer and the index of
 * the selected layer. It listens to the model's ShapeAdded and ShapeRemoving events, treats a
 * sender that is an ILayer as a layer being added or removed, and updates the context list and the
 * selected index so the index keeps pointing at the same layer where it can. Layer changes, Paste
 * and Delete run inside a command-manager transaction that is committed at its end. Copy writes
 * the selected shapes as XML to ClipContainer together with the centre of their bounds, and Paste
 * reads them back and moves them so that centre lands on the paste point.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Revertible;
using Gartatec.Utilities;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Production;
using Gartatec.Xmlable.Handlers;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.ViewModels
{
    public class ModelContext
    {
        /// <summary>
        /// Key under which Copy stores the XML on ClipContainer and Paste reads it back.
        /// </summary>
        public const string FEP_MODEL_FORMAT = "fepModelFormat";
        /// <summary>
        /// Kept in the same order as Model.Layers by the constructor and the two event handlers.
        /// </summary>
        List<LayerContext> _layerContexts;
        Size2d _clientSize;
        int _selectedIndex;
        /// <summary>
        /// CreateLayerContext passes (ILayer, Size2d) to Activator, so this type needs a matching
        /// constructor and must derive from LayerContext, or the cast throws.
        /// </summary>
        Type _layerContextType;

        public IModel Model { get; private set; }
        /// <summary>
        /// Null when Model is not an IFepModel; GetEstimateArea and GetFirstRollEstimateResult use
        /// it without a null check.
        /// </summary>
        public IFepModel FepModel {
            get {
                return  Model as IFepModel;
            }
        }

        public event EventHandler<EventArgs> SelectedLayerIndexChanging;
        public event EventHandler<EventArgs> SelectedLayerIndexChanged;

        /// <summary>
        /// Assigning the current value raises no events. Changing fires before the field is
        /// updated, so its handlers still see the old SelectedLayer. The setter does no range
        /// check.
        /// </summary>
        public int SelectedLayerIndex {
            get {
                return _selectedIndex;
            }
            set {
                if(value == _selectedIndex) {
                    return;
                }
                if(SelectedLayerIndexChanging != null) {
                    SelectedLayerIndexChanging(this, EventArgs.Empty);
                }
                _selectedIndex = value;
                if(SelectedLayerIndexChanged != null) {
                    SelectedLayerIndexChanged(this, EventArgs.Empty);
                }
            }
        }
        public int LayerCount {
            get {
                return _layerContexts.Count;
            }
        }
        /// <summary>
        /// Reads the list directly, so an index outside the list, such as -1, throws.
        /// </summary>
        public LayerContext SelectedLayer {
            get {
                return _layerContexts[SelectedLayerIndex];
            }
        }

        public LayerContext this[int index] {
            get {
                return _layerContexts[index];
            }
        }

        public ModelContext(IModel model, Size2d clientSize, Type layerContextType) {
            Model = model;
            _clientSize = clientSize;
            _layerContextType = layerContextType;

            _layerContexts = new List<LayerContext>();
            foreach(var ln in model.Layers) {
                _layerContexts.Add(CreateLayerContext(ln));
            }
            // Both handlers ignore senders that are not ILayer, so shape-level notifications pass
            // through without effect.
            model.ShapeAdded += ShapeAdded;
            model.ShapeRemoving += ShapeRemoved;
        }
        private LayerContext CreateLayerContext(ILayer layer) {
            return (LayerContext)Activator.CreateInstance(_layerContextType, layer, _clientSize);
        }
        /// <summary>
        /// Acts only for a layer that has no context yet. The new context goes in at the layer's
        /// position in Model.Layers, or at the end when that position falls outside the list.
        /// Example: contexts [A,B,C] with B selected (1) and a new layer N at index 1 gives
        /// [A,N,B,C], and the index moves to 2, so B stays selected; the setter raises both events.
        /// </summary>
        void ShapeAdded(object sender, EventArgs e) {
            var layer = sender as ILayer;
            if(layer == null) {
                return;
            }
            var layerContext = _layerContexts.FirstOrDefault(l => l.Layer == layer);
            if(layerContext == null) {
                layerContext = CreateLayerContext(layer);
                var index = Model.Layers.ToList().IndexOf(layer);
                if(index >= 0 && index <= _layerContexts.Count) {
                    _layerContexts.Insert(index, layerContext);
                    if(index <= SelectedLayerIndex) {
                        SelectedLayerIndex++;
                    }
                }
                else {
                    _layerContexts.Add(layerContext);
                }
            }
        }
        /// <summary>
        /// Example: with [A,B,C] and C selected (2), removing A drops the index to 1, which is
        /// still C. Removing C itself leaves the index at 2, equal to the new count, so it drops to
        /// 1 and B becomes selected. Removing the only layer leaves the index at -1.
        /// </summary>
        void ShapeRemoved(object sender, EventArgs e) {
            var layer = sender as ILayer;
            if(layer == null) {
                return;
            }
            var layerContext = _layerContexts.FirstOrDefault(l => l.Layer == layer);
            if(layerContext == null) {
                return;
            }
            var index = _layerContexts.IndexOf(layerContext);
            _layerContexts.Remove(layerContext);
            if(index < SelectedLayerIndex) {
                SelectedLayerIndex--;
            }
            if(SelectedLayerIndex == _layerContexts.Count) {
                SelectedLayerIndex--;
            }
        }

        /// <summary>
        /// The context list is not changed here; it follows only through the model's event
        /// handlers.
        /// </summary>
        public void RemoveLayer(int index) {
            using(CommandManagerDisposer transaction = Model.CommandMgr.Start()) {
                Model.Layers.RemoveAt(index);
                Model.CommandMgr.Commit();
            }
        }
        public void AddLayer(ILayer layer) {
            using(CommandManagerDisposer transaction = Model.CommandMgr.Start()) {
                Model.Layers.Add(layer);
                Model.CommandMgr.Commit();
            }
        }
        /// <summary>
        /// Room labels come from every layer, not just the selected one, so the name is allocated
        /// against the whole model.
        /// </summary>
        public string AllocateRoomName(string prefix) {
            var names = Model.Layers.SelectMany(l => l.Rooms.Select(r => r.Label));
            return prefix.AllocateName(names);
        }
        /// <summary>
        /// In ByLayer mode the area belongs to the selected layer, whose layer must implement
        /// ITopShapesContainer for the cast to succeed. Otherwise the first area in the model is
        /// used, and the result is null when there are none.
        /// </summary>
        public IEstimateArea GetEstimateArea() {
            var fepModel = FepModel;
            IEstimateArea estimateArea;
            if(fepModel.EstimationMode == EstimateMode.ByLayer) {
                var fepLayer = SelectedLayer.Layer as IFepLayer;
                estimateArea = fepModel.GetEstimateArea((ITopShapesContainer)fepLayer);
            }
            else {
                estimateArea = fepModel.EstimateAreas.FirstOrDefault();
            }
            return estimateArea;
        }
        public IRollEstimateResult GetFirstRollEstimateResult() {
            var estimateArea = GetEstimateArea();
            if(estimateArea == null) {
                return null;
            }
            var fepModel = FepModel;
            // Picks the first product that is a roll product and also appears in the
            // shape-assigned products. The result can be null, and it is passed on as it is; the
            // method returns null when the area's result is not an IRollEstimateResult.
            var rollProduct = fepModel.Products.FirstOrDefault(
                p =>
                    p is IRollProduct &&
                    (fepModel.GetShapeAssignProduct()).Contains(p)
            );
            return estimateArea.GetEstimateResult(rollProduct) as IRollEstimateResult;
        }
        /// <summary>
        /// Example: "Plan" with the second of three layers selected gives "Plan (2/3)"; with one
        /// layer the name comes back unchanged.
        /// </summary>
        public string GetTitle(string projectName) {
            if(LayerCount > 1) {
                return String.Format("{0} ({1}/{2})", projectName, (SelectedLayerIndex + 1).ToString(), LayerCount.ToString());
            }
            return projectName;
        }
        public void Copy() {
            // Cleared first, so previous clipboard content is gone even if nothing ends up being
            // copied.
            ClipContainer.Clear();
            IXmlFormatter formatter = XmlableFactory.CreateXmlFormatter();
            var doc = new System.Xml.XmlDocument();
            Rect2d selectRect = new Rect2d();

            int i = 0;
            var ctner = new XmlableCtner();
            foreach(IShape shape in SelectedLayer.Selection) {
                // A selected stair unit is copied as its whole parent stairway, and the Contains
                // checks stop a stairway or shape being added twice when several of its units are
                // selected.
                if(shape is IStairUnit) {
                    var sw = shape.Parent as IStairway;
                    if(sw!=null && !ctner.Objects.Contains(sw))
                        ctner.Objects.Add(sw);
                }
                else if(!ctner.Objects.Contains(shape)) {
                    ctner.Objects.Add(shape);
                }
                
                // Shapes that match none of the branches below keep this default rect.
                var rect = new Rect2d();
                if(shape is IRoom) {
                    rect = (shape as IRoom).Floor.GeoRegion.BoundingRect;
                }
                else if(shape is INote) {
                    var note = (INote)shape;
                    rect = new Rect2d(note.ArrowPosition, note.LabelPosition);
                }
                else if (shape is IDimensioning)
                {
                    var dim = (IDimensioning)shape;
                    rect = new Rect2d(dim.From, dim.To);
                }
                else if (shape is IStairUnit ||shape is IStairway )
                {
                    // A stairway with units is measured by the bounds of its first unit only.
                    if (shape is IStairway && (shape as IStairway).Units.Count > 0)
                        rect = (shape as IStairway).Units[0].GeoRegion.BoundingRect;
                    else rect = (shape as IStairUnit).GeoRegion.BoundingRect;
                }
                else if(shape is IDrawImage){
                    // GetBounds returns device coordinates here, so they are converted to logical
                    // to match the other shapes.
                    rect=SelectedLayer.Coordinate.DeviceToLogical(shape.GetBounds(SelectedLayer.Coordinate));
                }
                else if (shape is IHandwriting)
                {
                    rect = SelectedLayer.Coordinate.DeviceToLogical(shape.GetBounds(SelectedLayer.Coordinate));
                    
                }
                // A rect centred on the origin is taken as having no bounds. It is left out of the
                // union and the count, but the shape stays in the serialized container.
                if (rect.Center == new Point2d(0, 0))
                    continue;
                // The first counted rect seeds the union, and later ones expand it.
                if (i==0) {
                    selectRect = rect;
                }
                else {
                    selectRect.ExpandToInclude(rect);
                }
                i++;
            }
            Console.WriteLine($"Selected shape count:{SelectedLayer.Selection.Count}, i:{i}");
            // With no measurable shape nothing is written, so the clip container stays empty after
            // the Clear above.
            if (i == 0)
                return;  
            // Paste subtracts this centre from the paste point to work out how far to move the
            // shapes.
            ClipContainer.CenterPoint = selectRect.Center;
            formatter.Serialize(doc, ctner);
            ClipContainer.SetData(FEP_MODEL_FORMAT, doc.InnerXml);
        }
        public void Paste(Point2d pastePosition) {
            // Each missing piece (no cached data, no FEP model, no XML, nothing deserialized)
            // makes Paste return without any change.
            if(ClipContainer.FormateCache.Count<1) {
                return;
            }
            var fepModel = Model as IFepModel;
            if(fepModel == null) {
                return;
            }
            IXmlFormatter formater = XmlableFactory.CreateXmlFormatter();
            var xmlData = ClipContainer.GetData(FEP_MODEL_FORMAT) as string;
            if(xmlData == null) {
                return;
            }
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xmlData);
            // The XML is deserialized on each call, so pasting twice inserts two separate sets of
            // objects.
            IXmlable pasted = formater.Deserialize(doc);
            if(pasted == null) {
                return;
            }
            IList<IShape> shapes = new List<IShape>();
            var shapeCtner = new ShapeCtner();
            var ctner = pasted as XmlableCtner;
            if(ctner != null) {
                foreach(IXmlable xo in ctner.Objects) {
                    // Only top-level shapes are pasted; anything else in the container is dropped.
                    if(xo is ITopLevelShape) {
                        shapes.Add((IShape)xo);
                    }
                }
            }

            if(shapes.Count == 0) {
                return;
            }
            using(CommandManagerDisposer transaction = fepModel.CommandMgr.Start()) {
                // pastePosition is in device coordinates; devicePt holds it converted to logical
                // coordinates.
                var devicePt = SelectedLayer.Coordinate.DeviceToLogical(pastePosition);
                var layer = SelectedLayer.Layer;
                if(ctner != null) {
                    foreach(IShape shape in shapes) {
                        // Example: a copied centre of (10,10) and a logical paste point of (30,15)
                        // give a vector of (20,5), and every shape moves by it, so their relative
                        // layout is kept.
                        var vector = (devicePt - ClipContainer.CenterPoint);
                        if(shape is IRoom) {
                            var room = shape as IRoom;
                            room.Offset(vector);

                            layer.Rooms.Add(room);
                            // After a room is added, its floor is updated and the layer's doors
                            // and windows are refreshed.
                            room.Floor.Update(false);
                            SelectedLayer.Layer.UpdateDoorWindow(true);
                        }
                        else if(shape is INote) {
                            ((INote)shape).Offset(vector);
                            layer.Notes.Add((ITopNote)shape);
                        }
                        else if(shape is IDimensioning) {
                            ((IDimensioning)shape).Offset(vector);
                            layer.Dimensions.Add((ITopDimensioning)shape);
                        }
                        else if(shape is IStairway) {
                            ((IStairway)shape).Offset(vector);
                            layer.Stairs.Add((IStairway)shape);
                        }
                        else if(shape is IDrawImage) { 
                            ((IDrawImage)shape).Offset(vector);
                               // Shapes of any type not handled by these branches are skipped
                               // without an error.
                               layer.DrawImages.Add((IDrawImage)shape);
                        }
                        else if (shape is IHandwriting) {
                            ((IHandwriting)shape).Offset(vector);
                            layer.Handwritings.Add((ITopHandwriting)shape);
                        }
                    }
                    
                }
                // Model and fepModel are the same object, so this commits the transaction started
                // on fepModel.CommandMgr.
                Model.CommandMgr.Commit();
            }
        }
        public void SelectAll() {
            IEnumerable<IShape> allShapes = SelectedLayer.GetAllShapes();
            // Selection goes through the layer context's SelectMany, not directly through a
            // LayerSelectionController.
            SelectedLayer.SelectMany(allShapes);
        }
        public void Delete() {
            var fepModel = Model;
            using(CommandManagerDisposer transaction = fepModel.CommandMgr.Start()) {
                // A selected stair unit removes its whole parent stairway. The Contains checks
                // make a second hit on the same stairway, or a shape that is not in this layer, do
                // nothing.
                foreach(IShape shape in SelectedLayer.Selection) {
                    if(shape is IRoom) {
                        if(SelectedLayer.Layer.Rooms.Contains((IRoom)shape)) {
                            SelectedLayer.Layer.Rooms.Remove((IRoom)shape);
                        }
                    }
                    else if(shape is INote) {
                        if(SelectedLayer.Layer.Notes.Contains((INote)shape)) {
                            SelectedLayer.Layer.Notes.Remove((ITopNote)shape);
                        }
                    }
                    else if(shape is IDimensioning) {
                        if(SelectedLayer.Layer.Dimensions.Contains((IDimensioning)shape)) {
                            SelectedLayer.Layer.Dimensions.Remove((ITopDimensioning)shape);
                        }
                    }
                    else if(shape is IStairUnit || shape is IStairway) {
                        IStairway st;
                        if(shape is IStairUnit) {
                            st = shape.Parent as IStairway;
                        }
                        else {
                            st = shape as IStairway;
                        }
                        if(SelectedLayer.Layer.Stairs.Contains(st)) {
                            SelectedLayer.Layer.Stairs.Remove(st);
                        }
                    }
                    else if(shape is IDrawImage) {
                        if(SelectedLayer.Layer.DrawImages.Contains((IDrawImage)shape)) {
                            SelectedLayer.Layer.DrawImages.Remove((IDrawImage)shape);
                        }
                    }
                    else if (shape is IHandwriting) {
                        if(SelectedLayer.Layer.Handwritings.Contains((IHandwriting)shape))
                            SelectedLayer.Layer.Handwritings.Remove((ITopHandwriting)shape);
                    }
                    
                }
                // The selection is cleared inside the same transaction, before the commit, so it
                // no longer refers to the removed shapes.
                SelectedLayer.ClearSelection();
                Model.CommandMgr.Commit();
            }
        }
    }
}
