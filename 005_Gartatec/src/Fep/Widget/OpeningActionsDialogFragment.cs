/*
 * Shows a list dialog for a door or window opening with two items, details and delete. It uses the
 * generic ShapeDataContextViewModel<IShape>.Create twice: once in the factory with the managers
 * and opening, and once in OnCreate with only the activity to fetch it. Details is reported to the
 * caller as a fragment result, while delete is handled here.
 */
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.ValvoLio;
using System.Collections.Generic;
using System;
using AndroidX.Fragment.App;
using Android.OS;

namespace Gartatec.Fep.Widget
{
    public class OpeningActionsDialogFragment : ListDialogFragment
    {
        ShapeDataContextViewModel<IShape> _viewModel;
        public static OpeningActionsDialogFragment Create(FragmentActivity activity, ToolManager toolManager, ShapeManager shapeManager, IShape opening, Action<OpeningActionsDialogFragment> detailClicked)
        {
            // The returned view model is discarded here; OnCreate gets it back through the
            // overload that takes only the activity.
            ShapeDataContextViewModel<IShape>.Create(activity, toolManager, shapeManager, opening);
            var args = CreateDefaultRequestBundle(out var key);
            var dialog = new OpeningActionsDialogFragment()
            {
                Arguments = args
            };

            activity.SupportFragmentManager.SetFragmentResultListener(key, activity, new FragmentResultListener((k, b) =>
            {
                detailClicked?.Invoke(dialog);
            }));
            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = ShapeDataContextViewModel<IShape>.Create(Activity);
        }

        protected override string Title
            => GetTitle();

        string GetTitle()
        {
            // The title follows the opening's shape type. Door and Window each get their own
            // string, and any other type gets an empty title.
            switch (_viewModel.Shape.ShapeType)
            {
                case ShapeType.Door:
                    return GetString(Resource.String.door_details);
                case ShapeType.Window:
                    return GetString(Resource.String.window_details);
                default:
                    return string.Empty;
            }
        }

        protected override List<DialogItem> CreateListItems()
        {
            var detail = new DialogItem(Resource.String.details, Resource.Drawable.ic_info_outline_black_24dp)
            {
                ItemClick = () => SetResult(),
            };
            var listItems = new List<DialogItem>()
            {
                detail,
            };

            listItems.Add(new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp)
            {
                ItemClick = () => Delete()
            });
            return listItems;
        }

        /// <summary>
        /// The dialog is dismissed first and the deletion runs afterwards, using the shape manager
        /// and shape taken from the view model.
        /// </summary>
        private void Delete()
        {
            Dismiss();
            var shapeManager = _viewModel.ShapeManager;
            var shape = _viewModel.Shape;
            shapeManager.DeleteShape(shape);
        }

        /// <summary>
        /// Empty bundle; the listener in Create only needs the result to arrive before it calls
        /// detailClicked.
        /// </summary>
        void SetResult()
        {
            var result = new Bundle();
            SetResult(result);
        }
    }
}
