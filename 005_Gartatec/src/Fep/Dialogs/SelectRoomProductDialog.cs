/*
 * List dialog offering three product kinds: floor, wall and wall base. Create registers a fragment
 * result listener on the host fragment's ChildFragmentManager under a fresh request key, bound to
 * the host's lifecycle. Tapping an item packs the chosen kind as an int into a bundle and passes
 * it to SetResult. The listener reads it back and invokes the callback with the dialog and the
 * kind.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using AndroidX.Fragment.App;
using Lib = Gartatec.Droid.Dialogs;
using AppResource = Gartatec.ValvoLio.Resource;

namespace Gartatec.Fep.Dialogs
{
    public class SelectRoomProductDialog : ListDialogFragment
    {
        /// <summary>
        /// Values travel as their int form in the result bundle and are cast back, so the listener
        /// relies on the same numbering.
        /// </summary>
        public enum Type
        {
            Floor,
            Wall,
            Wallbase
        }

        /// <summary>
        /// Bundle key shared by SetResult and the result listener.
        /// </summary>
        private const string TYPE_KEY = "type_key";

        protected override string Title => GetString(AppResource.String.add_product);
        
        public static SelectRoomProductDialog Create(Fragment fragment,
            Action<SelectRoomProductDialog, Type> itemClicked)
        {
            SelectRoomProductDialog dialog;

            // Builds the argument bundle and hands out the request key that the listener below
            // must use.
            var b = CreateDefaultRequestBundle(out var requestKey);
            dialog = new SelectRoomProductDialog()
            {
                Arguments = b
            };

            // The listener is tied to the host fragment's lifecycle, so it only fires while that
            // fragment is active.
            fragment.ChildFragmentManager.SetFragmentResultListener(requestKey, fragment,
                new FragmentResultListener((k, b) =>
                    {
                        // A missing key reads as 0, which casts to Floor.
                        var type = (Type)(b.GetInt(TYPE_KEY));
                        itemClicked?.Invoke(dialog, type);
                    }));

            return dialog;
        }

        protected override List<Lib.DialogItem> CreateListItems()
        {
            // Items appear in the order they are added: floor, wall, then wall base.
            var list = new List<DialogItem>();

            var floorItem = new DialogItem(AppResource.String.add_floor_product)
            {
                ItemClick = () => { SetResult(Type.Floor); }
            };

            list.Add(floorItem);

            var wallItem = new DialogItem(AppResource.String.add_wall_product)
            {
                ItemClick = () => { SetResult(Type.Wall); }
            };

            list.Add(wallItem);

            var wallbaseItem = new DialogItem(AppResource.String.add_wall_base)
            {
                ItemClick = () => { SetResult(Type.Wallbase); }
            };

            list.Add(wallbaseItem);

            return list;
        }

        private void SetResult(Type type)
        {
            var b = new Android.OS.Bundle();
            b.PutInt(TYPE_KEY, (int)type);
            SetResult(b);
        }
    }
}
