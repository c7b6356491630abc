/*
 * Lifecycle-scoped holder for a model and a worksheet that the caller assigns; the three grouping
 * flags ask the worksheet whether it is grouped by a named column, so WorkSheet must be set first,
 * and GetAllLayers copies the model's layers into a new list.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App
{
    public class QuotationNewItemViewModel : ViewModel
    {
        public IModel Model { get; set; }

        public IFepWorkSheet WorkSheet { get; set; }

        public bool IsByFloor => WorkSheet.IsGrouped("FloorName");

        public bool IsByRoom => WorkSheet.IsGrouped("RoomName");

        public bool IsByTrade => WorkSheet.IsGrouped("Trade");

        public static QuotationNewItemViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            // Fetching through ViewModelProvider returns the owner's existing instance if one is
            // already stored, so Model and WorkSheet set earlier stay on it.
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(QuotationNewItemViewModel))) as QuotationNewItemViewModel;
        }

        public List<ILayer> GetAllLayers()
        {
            return Model.Layers.ToList();
        }
    }
}
