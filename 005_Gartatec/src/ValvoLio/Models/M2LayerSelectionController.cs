/*
 * Layer selection controller in which selecting one shape replaces the current selection, because
 * Select clears the layer context first. SelectMany adds to the existing selection instead, and
 * the unselect overrides pass straight through to the base helpers.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using System.Collections.Generic;

namespace Gartatec.ValvoLio.Models
{
    public class M2LayerSelectionController : LayerSelectionController
    {
        public override void Select(IShape shape, LayerContext layerContext)
        {
            layerContext.Clear();
            SelectShape(layerContext, shape);
        }

        public override void SelectMany(LayerContext layerContext, IEnumerable<IShape> shapes)
        {
            SelectShapes(layerContext, shapes);
        }

        public override void Unselect(IShape shape, LayerContext layerContext)
        {
            UnselectShape(layerContext, shape);
        }

        public override void UnselectMany(LayerContext layerContext, IEnumerable<IShape> shapes)
        {
            UnselectShapes(layerContext, shapes);
        }
    }
}
