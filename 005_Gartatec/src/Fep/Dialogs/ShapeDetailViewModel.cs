/*
 * Lifecycle view model holding a model and a shape; subclasses implement SaveShape to apply edited
 * info.
 */
using AndroidX.Lifecycle;

namespace Gartatec.Fep.Dialogs
{
    public abstract class ShapeDetailViewModel<TShape,TInfo> : ViewModel where TShape: Gartatec.Fep.Model.IShape
    {
        public Gartatec.Fep.Model.IModel Model { get; set; }
        public TShape Shape { get; set; }

        public abstract bool SaveShape(TInfo info);
    }
}
