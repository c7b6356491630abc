/*
 * Saves a copy of a shape as a template in one of three template collections. Each Create overload
 * clones the shape onto a SaveTemplateViewModel scoped to either a fragment or an activity, and
 * records which one in Arguments. OnCreate uses that record to fetch the same ViewModel: from the
 * activity, or from ParentFragment for the fragment overload. The dialog binds the clone with the
 * shower target preselected. On Done it picks the collection from the chosen flag and appends the
 * shape.
 */
using System;

using Android.OS;

using AndroidX.Fragment.App;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Templates;

namespace Gartatec.Fep.Dialogs
{
    public class SaveTemplateDialogFragment : DetailItemsDialogFragment<SaveTemplateInfo>
    {
        private SaveTemplateViewModel _viewModel;

        private const string FROM_ACTIVITY_KEY = "from_activity_key";

        /// <summary>
        /// For this overload OnCreate looks the ViewModel up on ParentFragment, so the dialog must
        /// end up as a child of this same fragment for the clone to be found.
        /// </summary>
        public static SaveTemplateDialogFragment Create(Fragment fragment, IShape shape, Action<DetailItemsDialogFragment<SaveTemplateInfo>> doneAction)
        {
            var viewModel = SaveTemplateViewModel.CreateViewModel(fragment);
            viewModel.Shape = ShapeHelper.Clone(shape);
            var bundle = new Bundle();
            bundle.PutBoolean(FROM_ACTIVITY_KEY, false);
            var result = new SaveTemplateDialogFragment
            {
                Arguments = bundle,
            };
            result.SetActions(fragment, doneAction, null);

            return result;
        }

        public static SaveTemplateDialogFragment Create(FragmentActivity fa,IShape shape, Action<DetailItemsDialogFragment<SaveTemplateInfo>> doneAction)
        {
            var viewModel = SaveTemplateViewModel.CreateViewModel(fa);
            viewModel.Shape = ShapeHelper.Clone(shape);
            var bundle = new Bundle();
            bundle.PutBoolean(FROM_ACTIVITY_KEY, true);
            var result = new SaveTemplateDialogFragment
            {
                Arguments = bundle,
            };
            result.SetActions(fa, doneAction, null);

            return result;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Arguments.GetBoolean(FROM_ACTIVITY_KEY))
            {
                _viewModel = SaveTemplateViewModel.CreateViewModel(Activity);
            } else {
                _viewModel = SaveTemplateViewModel.CreateViewModel(ParentFragment);
            }

            DataContext = new SaveTemplateInfo
            {
                Shape = _viewModel.Shape as ILabelShape,
                SaveToShower = true
            };
        }

        protected override DetailItemsLayout<SaveTemplateInfo> CreateEditLayout(SaveTemplateInfo dataContext)
        {
            return new SaveTemplateLayout(Context) { DataContext = dataContext };
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            base.DoneButtonClicked(sender, e);

            // Cutout is the fallback. Shower wins over Room, and an elevation choice or no choice
            // falls through to Cutout.
            var templateManager = TemplateManagers.Cutout;
            if (DataContext.SaveToShower)
            {
                templateManager = TemplateManagers.Shower;
            }
            else if (DataContext.SaveToRoom)
            {
                templateManager = TemplateManagers.Room;
            }

            // Loading is forced before the shape is appended, so Save writes the loaded list plus
            // the new template.
            templateManager.ForceLoad();
            templateManager.Shapes.Add(DataContext.Shape);
            templateManager.Save();
        }
    }
}
