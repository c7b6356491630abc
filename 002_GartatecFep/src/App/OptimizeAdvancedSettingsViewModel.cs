/*
 * View model scoped to its owner that holds a roll estimate option and writes a pre-stretch rate
 * into the shared carpet seam settings.
 */
using AndroidX.Lifecycle;


namespace Gartatec.Fep.App
{
    public class OptimizeAdvancedSettingsViewModel : ViewModel
    {
        public Gartatec.Fep.Model.RollEstimateOption Option
        {
            set;
            get;
        }

        public static OptimizeAdvancedSettingsViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            var provider = new ViewModelProvider(owner);
            return provider.Get(Java.Lang.Class.FromType(typeof(OptimizeAdvancedSettingsViewModel))) as OptimizeAdvancedSettingsViewModel;
        }

        public void Save(OptimizeSettingsInfo info)
        {
            // The rate goes through text to be parsed as a PrecisionDouble. Only its Value is
            // written, and its precision is dropped.
            var stretchRate = Gartatec.Measurement.Measure.StringToPrecisionDouble(info.PreStretchRate.ToString());
            FepModel.FepShapeSettings.CurrentInstance.CarpetSeamSetting.PreStretchRate = stretchRate.Value;
        }
    }
}
