/*
 * Keeps the IFepModel being edited in a ViewModel so it outlives fragment recreation.
 */
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.App
{
    public class ProjectMeasurementViewModel : ViewModel
    {
        public IFepModel Model { get; set; }

        /// <summary>
        /// ViewModelProvider returns the instance already stored for owner, creating one on first
        /// request.
        /// </summary>
        public static ProjectMeasurementViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            var vm = new ViewModelProvider(owner).Get(Class.FromType(typeof(ProjectMeasurementViewModel)));
            return vm as ProjectMeasurementViewModel;
        }
    }
}
