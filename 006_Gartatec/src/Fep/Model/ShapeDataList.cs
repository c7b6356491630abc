using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Revertible list of a shape's own data (points, holes, wall units...): edits are recorded
    /// on the owner's model, and the items' parents are left alone.
    /// </summary>
    public class ShapeDataList<T> : RevertibleList<T>
    {
        readonly IShape _owner;

        public ShapeDataList(IShape owner)
        {
            _owner = owner;
        }

        public override IRevertibleArea RevertibleArea
        {
            get { return _owner.Model; }
        }

        protected override Command ModifyCommand
        {
            get
            {
                Shape.NotModifyShapeEverInModel(_owner);
                return base.ModifyCommand;
            }
        }

        protected override Command LazyCommand
        {
            get
            {
                Shape.NotModifyShapeEverInModel(_owner);
                return base.LazyCommand;
            }
        }
    }
}
