/*
 * Keeps a project model in a view model obtained through ViewModelProvider. It flattens the model
 * into photo-bearing shapes: the model itself first, then every room of every layer, then every
 * stair.
 */
using AndroidX.Lifecycle;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.DetailItems
{
    public class AddDiagramPhotoViewModel : ViewModel
    {
        public IFepModel Model { get; set; }

        public static AddDiagramPhotoViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get(Java.Lang.Class.FromType(typeof(AddDiagramPhotoViewModel))) as AddDiagramPhotoViewModel;
        }

        public List<IPhotoShape> GetPhotoshapes()
        {
            var photoShapes = new List<IPhotoShape> { Model };

            // Model must be set before this runs, because Model.Layers is dereferenced.
            photoShapes.AddRange(Model.Layers.SelectMany(l => l.Rooms));
            photoShapes.AddRange(Model.Layers.SelectMany(l => l.Stairs));

            return photoShapes;
        }
    }
}
