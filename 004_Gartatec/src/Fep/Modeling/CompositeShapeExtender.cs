using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.Modeling
{
    /// <summary>
    /// CompositeShapeExtender combines the shapes of a <see cref="CompositeShapeExtender"/>. 
    /// User could draw a <see cref="CompositeShapeExtender"/> just at ones, but creates different shapes.
    /// Internally the composite class inherit all abilities of the <see cref="ShapeExtender"/>,
    /// to support moving, hittesting.
    /// </summary>
    public abstract class CompositeShapeExtender : ShapeExtender
    {
        #region Override Methods

        /// <summary>
        /// According to a <see cref="IShape"/>, returning the components
        /// </summary>
        /// <param name="shape">Any component</param>
        public abstract IEnumerable<IShape> GetShapes(IShape shape);

        /// <summary>
        /// Component shapes are tested first; the whole composite is tested only when no component
        /// is hit.
        /// </summary>
        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            IShape result = GetShapes(shape).HitTestAny(coordinate, point, predicate, tolerence);
            return result ?? base.HitTest(shape, coordinate, point, predicate, tolerence);
        }

        #endregion
    }
}
