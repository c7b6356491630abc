/*
 * Two-item list dialog that asks whether to add a product or a folder. It returns the choice
 * through the AndroidX fragment result API. Create takes a request key from
 * CreateDefaultRequestBundle and registers a listener under that key, on the host fragment's child
 * manager or on the activity's support manager. Tapping an item stores the chosen Type as an int
 * in a bundle and hands it to SetResult. The listener converts it back and calls itemClicked with
 * the dialog instance.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid.Dialogs;

namespace Gartatec.Fep.App.Products.Widges
{
    public class AddProductTreeNodeDialog : ListDialogFragment
    {
        const string TYPE_KEY = "type_key";

        public enum Type 
        {
            Product,
            Folder
        }

        protected override string Title => GetString(Resource.String.add);

        public static AddProductTreeNodeDialog Create(Fragment fragment, Action<AddProductTreeNodeDialog, Type> itemClicked)
        {
            var bundle = CreateDefaultRequestBundle(out string key);

            var dialog = new AddProductTreeNodeDialog()
            {
                Arguments = bundle,
            };

            // The host fragment is the lifecycle owner, so the result is delivered only while it
            // is started. The listener is removed when it is destroyed.
            fragment.ChildFragmentManager.SetFragmentResultListener(key, fragment, new FragmentResultListener((k, b) =>
            {
                // Bundle.GetInt returns 0 for a missing key, and 0 maps to Type.Product.
                var type = (Type)b.GetInt(TYPE_KEY);
                itemClicked?.Invoke(dialog, type);
            }));

            return dialog;
        }

        /// <summary>
        /// Same as the fragment overload, but the listener is registered on the activity's support
        /// manager and tied to the activity's lifecycle.
        /// </summary>
        public static AddProductTreeNodeDialog Create(FragmentActivity activity, Action<AddProductTreeNodeDialog, Type> itemClicked)
        {
            var bundle = CreateDefaultRequestBundle(out string key);

            var dialog = new AddProductTreeNodeDialog()
            {
                Arguments = bundle,
            };

            activity.SupportFragmentManager.SetFragmentResultListener(key, activity, new FragmentResultListener((k, b) =>
            {
                var type = (Type)b.GetInt(TYPE_KEY);
                itemClicked?.Invoke(dialog, type);
            }));

            return dialog;
        }

        protected override List<DialogItem> CreateListItems()
        {
            var items = new List<DialogItem>();

            var productItem = new DialogItem(Resource.String.add_product, Resource.Drawable.add_product)
            {
                ItemClick = () =>
                {
                    SetResult(Type.Product);
                }
            };

            items.Add(productItem);

            var folderItem = new DialogItem(Resource.String.add_folder, Resource.Drawable.create_folder)
            {
                ItemClick = () =>
                {
                    SetResult(Type.Folder);
                }
            };

            items.Add(folderItem);

            return items;
        }

        /// <summary>
        /// The enum is stored as an int under TYPE_KEY, which is the form the listener registered
        /// in Create reads back.
        /// </summary>
        private void SetResult(Type type)
        {
            var bundle = new Bundle();
            bundle.PutInt(TYPE_KEY, (int)type);
            SetResult(bundle);
        }
    }
}
