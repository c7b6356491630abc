/*
 * Creates an instruction-editing dialog whose worksheet type is kept in the activity's view model
 * rather than in the fragment arguments. Create writes the type into the view model of the given
 * activity, and OnCreate fetches the same instance again from the hosting activity. Because of
 * that, the fragment must be attached to the same activity that was passed to Create. Saving a
 * text and picking one from the list both go to InstructionListActivity together with that type.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep;
using Gartatec.Fep.FepModel;
using Resource = M2.Resource;

namespace  Gartatec.Fep.App
{
    public class EditInstructionViewModel : AndroidX.Lifecycle.ViewModel
    {
        public FepWorkSheetType WorkSheetType { get; set; }

        public static EditInstructionViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            // ViewModelProvider returns one instance per owner and type, so every call made with
            // the same activity shares a single WorkSheetType.
            return new AndroidX.Lifecycle.ViewModelProvider(owner).Get(Java.Lang.Class.FromType(typeof(EditInstructionViewModel))) as EditInstructionViewModel;
        }
    }

    public class EditInstructionDialogFragment : EditPredefineTextDialogFragment
    {
        EditInstructionViewModel _viewModel;

        public static EditInstructionDialogFragment Create(FragmentActivity fa,
           Action<DetailItemsDialogFragment<EditPredefineTextEntity>> okAction,
           string title, string predefineText, bool saveToList, FepWorkSheetType type)
        {
            var viewModel = EditInstructionViewModel.CreateViewModel(fa);
            viewModel.WorkSheetType = type;
            var fragment = new EditInstructionDialogFragment();
            fragment.SetData(title, predefineText, saveToList);
            // The third action is null, so only the OK callback is wired.
            fragment.SetActions(fa, okAction, null);
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // WorkSheetType is not in Arguments and is read back only through the activity-scoped
            // view model, so the host activity must be the one given to Create.
            _viewModel = EditInstructionViewModel.CreateViewModel(Activity);
        }

        protected override void SavePredefineText(string text)
        {
            Gartatec.ValvoLio.App.InstructionListActivity.AddPredefineText(_viewModel.WorkSheetType, text);
        }

        protected override void SelectFromList(BaseDetailItem item)
        {
            // The current text goes along with the type, and the result comes back through the
            // action item's OnActivityResultAction in the base layout.
            var intent = Gartatec.ValvoLio.App.InstructionListActivity.CreateIntent(Context, _viewModel.WorkSheetType, DataContext.PredefineText);
            item.StartActivityForResult(intent);
        }
    }
}
