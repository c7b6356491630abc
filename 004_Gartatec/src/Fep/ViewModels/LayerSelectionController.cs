/*
 * Abstract base for selection strategies on a LayerContext. Subclasses decide which shapes Select
 * and Unselect affect, single or batched, and pass the actual changes to the layer context through
 * the protected helpers.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.ViewModels
{
    public abstract class LayerSelectionController
    {
        public abstract void Select(IShape shape, LayerContext layerContext);
        public abstract void SelectMany(LayerContext layerContext, IEnumerable<IShape> shapes);
        public abstract void Unselect(IShape shape, LayerContext layerContext);
        public abstract void UnselectMany(LayerContext layerContext, IEnumerable<IShape> shapes);
        /// <summary>
        /// Clears selection, highlight, floating shapes and handles together; an override that
        /// skips the base call leaves these states in place.
        /// </summary>
        public virtual void Clear(LayerContext layerContext) {
            layerContext.ClearSelection();
            layerContext.ClearHighlight();
            layerContext.ClearFloatingShapes();
            layerContext.Handles.Clear();
        }
        protected void SelectShape(LayerContext layerContext, IShape shape) {
            layerContext.SelectShape(shape);
        }
        protected void SelectShapes(LayerContext layerContext, IEnumerable<IShape> shapes) {
            layerContext.SelectShapes(shapes);
        }
        protected void UnselectShape(LayerContext layerContext, IShape shape) {
            layerContext.UnselectShape(shape);
        }
        protected void UnselectShapes(LayerContext layerContext, IEnumerable<IShape> shapes) {
            // The batch helper calls the context's UnselectShape overload that takes a sequence.
            layerContext.UnselectShape(shapes);
        }
    }
}
