/*
 * Dialog for editing a tile pattern's catalog number, default grout product and grout width.
 * Create stores the database and the pattern in an EditPatternViewModel obtained for the given
 * fragment. OnCreate fetches the view model again through ParentFragment. The edit layout takes
 * the database from that view model, while the dialog's DataContext is a clone of the pattern.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.App.Pattern;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.App
{
    public class EditPatternDialogFragment : DetailItemsDialogFragment<ITilePattern>
    {
        EditPatternViewModel _viewModel;

        public static EditPatternDialogFragment Create(Fragment fa, ITilePattern tilePattern, IProductDatabase database, Action<DetailItemsDialogFragment<ITilePattern>> okAction)
        {
            var viewModel = EditPatternViewModel.CreateViewModel(fa);
            viewModel.ProductDatabase = database;
            viewModel.TilePattern = tilePattern;
            var dialog = new EditPatternDialogFragment();
            // The okAction and fragment are handed to SetActions; the dialog itself holds no
            // pattern until OnCreate.
            dialog.SetActions(fa, okAction);

            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = EditPatternViewModel.CreateViewModel(ParentFragment);
            // DataContext is a clone of the view model's pattern, not the pattern object itself.
            DataContext = _viewModel.TilePattern.Clone() as ITilePattern;
        }

        protected override DetailItemsLayout<ITilePattern> CreateEditLayout(ITilePattern dataContext)
        {
            // ProductDatabase is copied from the view model here, before the layout builds its
            // sections from it.
            var layout = new EditPatternLayout(Context)
            {
                DataContext = dataContext,
                ProductDatabase = _viewModel.ProductDatabase,
            };

            return layout;
        }
    }
}
