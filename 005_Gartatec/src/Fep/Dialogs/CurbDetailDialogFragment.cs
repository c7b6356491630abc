/*
 * Hands a CurbsInfo from the caller to a curb dialog through an activity-scoped ViewModel rather
 * than through fragment arguments. Create stores the info on the activity's CurbDetailViewModel
 * before building the fragment. OnCreate later fetches that same ViewModel from Activity and binds
 * its CurbsInfo as the DataContext, so Create must run on the activity that hosts the dialog.
 * CreateEditLayout then wraps the bound object in a CurbDetailLayout.
 */
using System;

using Android.OS;

using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

using Java.Lang;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Dialogs
{
    public class CurbsInfo
    {
        public double Thickness { get; set; }

        public double Height { get; set; }

        public bool MissingWall { get; set; }

        public bool Inflate { get; set; }
    }

    public class CurbDetailViewModel : ViewModel
    {
        public CurbsInfo CurbsInfo { get; set; }

        public static CurbDetailViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            // ViewModelProvider returns one instance per owner and type, which is what lets Create
            // and OnCreate share the info.
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(CurbDetailViewModel))) as CurbDetailViewModel;
        }
    }

    public class CurbDetailDialogFragment : DetailItemsDialogFragment<CurbsInfo>
    {
        private CurbDetailViewModel _viewModel;

        public static CurbDetailDialogFragment Create(FragmentActivity activity, CurbsInfo curbsInfo, Action<DetailItemsDialogFragment<CurbsInfo>> doneAction, Action<DetailItemsDialogFragment<CurbsInfo>>cancelAction)
        {
            CurbDetailViewModel.CreateViewModel(activity).CurbsInfo = curbsInfo;

            var result = new CurbDetailDialogFragment();
            result.SetActions(activity, doneAction, cancelAction);
            return result;
        }


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = CurbDetailViewModel.CreateViewModel(Activity);
            DataContext = _viewModel.CurbsInfo;
        }

        protected override DetailItemsLayout<CurbsInfo> CreateEditLayout(CurbsInfo dataContext)
        {
            return new CurbDetailLayout(Context) { DataContext = dataContext };
        }
    }
}
