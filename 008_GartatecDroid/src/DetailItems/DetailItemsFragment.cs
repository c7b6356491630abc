/*
 * Fragment that hosts a DetailItemsLayout. It creates the layout and wires it to this fragment for
 * dialogs, activity and permission requests, and value-change notifications. Activity and
 * permission results are forwarded back to the layout. A done menu item hides the keyboard and
 * calls OnDoneItemSelected.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Gartatec.Droid.DetailItems
{
    public abstract class DetailItemsFragment<TDataContextType> : StackFragment, IActivityResultLauncherRegister
    {

        protected DetailItemsLayout<TDataContextType> EditLayout { get; set; }
        public Action<TDataContextType> ValueChanged { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Callbacks and registration are set before InitItems, so items built during InitItems can
        /// already reach the host. A new layout is created on each call, and its ValueChanged is
        /// relayed to this fragment's own ValueChanged.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            EditLayout = CreateEditLayout();

            EditLayout.LifecycleOwner = this;
            // Using the child fragment manager ties dialogs shown by items to this fragment.
            EditLayout.FragmentManager = ChildFragmentManager;
            EditLayout.StartActivityForResultAction = delegate (Intent intent, int requestCode)
            {
                StartActivityForResult(intent, requestCode);
            };
            EditLayout.RequestPermissionsAction = delegate (string[] permissions, int requestCode)
            {
                RequestPermissions(permissions, requestCode);
            };
            EditLayout.ValueChanged = delegate (TDataContextType val)
            {
                ValueChanged?.Invoke(val);
            };
            EditLayout.RegisterForActivityResult(this);
            EditLayout.InitItems();

            return EditLayout;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // A subclass can set MenuVisible to false before the menu is created to leave out the
            // done item.
            if (MenuVisible)
            {
                inflater.Inflate(Resource.Menu.menu_done, menu);
            }
        }

        /// <summary>
        /// The base result is returned even after the done item has been handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done)
            {
                KeyboardHelper.HideSoftKeyboard(Activity);
                OnDoneItemSelected();
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The layout passes the result on to the item whose request code matches.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            EditLayout.OnActivityResult(requestCode, resultCode, data);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            EditLayout.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected abstract DetailItemsLayout<TDataContextType> CreateEditLayout();

        protected virtual void OnDoneItemSelected()
        {

        }

        protected bool MenuVisible { private get; set; } = true;
    }
}
