/*
 * Entry point for deleting shapes: gets the operation for the shape from ShapeOperationFactory,
 * runs its Delete, then raises ShapeDeleted; a shape with no operation is ignored and raises no
 * event.
 */
using System;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Models
{
    public class ShapeManager
    {
        public ShapeManager()
        {
        }

        public void DeleteShape(IShape shape)
        {
            var shapeOperation = ShapeOperationFactory.GetOperation(shape);
            if (shapeOperation != null)
            {
                shapeOperation.Delete(shape);
                this.ShapeDeleted?.Invoke(this, shape);
            }
        }

        public event EventHandler<IShape> ShapeDeleted;
    }
}
