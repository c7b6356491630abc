/*
 * Activity-scoped holder that hands a shape from a caller to the template-saving dialog.
 */
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Dialogs
{
    class SaveTemplateViewModel : ViewModel
    {
        public IShape Shape { get; set; }
        /// <summary>
        /// Returns the owner's existing instance if one exists, so Shape survives between caller
        /// and dialog.
        /// </summary>
        public static SaveTemplateViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(SaveTemplateViewModel))) as SaveTemplateViewModel;
        }
    }
}
