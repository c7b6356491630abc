/*
 * Two AndroidX view models that hold screen state across configuration changes. Each
 * CreateViewModel goes through ViewModelProvider for the given owner, so repeated calls with the
 * same owner return the same instance. EditPatternViewModel.Save copies a pattern's id and grout
 * settings into TilePattern, which must be assigned first. AddDiagramFormViewModel.GetVendorFunc
 * passes ModelContext.FepModel and the layers to WorksheetHelper, so ModelContext must be set
 * before it is called.
 */
using Java.Lang;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;
using Gartatec.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using AndroidX.Lifecycle;
using Environment = Android.OS.Environment;
using Object = Java.Lang.Object;

namespace Gartatec.Fep.App
{
    public class EditPatternViewModel : ViewModel
    {

        public ITilePattern TilePattern { get; set; }

        public IProductDatabase ProductDatabase { get; set; }

        public static EditPatternViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            // The provider is keyed by the Java class object, and the result is cast back with as.
            return new ViewModelProvider(owner).Get((Class.FromType(typeof(EditPatternViewModel)))) as
                EditPatternViewModel;
        }

        /// <summary>
        /// Only FepID, GroutProduct and GroutWidth are copied; other pattern fields on TilePattern
        /// keep their values.
        /// </summary>
        public void Save(ITilePattern tp)
        {
            TilePattern.FepID = tp.FepID;
            TilePattern.GroutProduct = tp.GroutProduct;
            TilePattern.GroutWidth = tp.GroutWidth;
        }
    }
    public class AddDiagramFormViewModel : ViewModel
    {
        public ModelContext ModelContext { get; set; }

        public FepWorkSheetType Type { get; set; }

        public static AddDiagramFormViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get((Class.FromType(typeof(AddDiagramFormViewModel)))) as
                AddDiagramFormViewModel;
        }

        public List<KeyValuePair<string, string>> GetVendorFunc(IList<ILayer> layers)
        {
            return WorksheetHelper.GetVendors(ModelContext.FepModel, layers);
        }
    }
}
