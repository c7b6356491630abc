/*
 * Edits the contact and address of the project held in ProjectInfoViewModel, through a form of
 * text fields whose getters and setters read and write CurrentContactInfo. The options menu can
 * fill the form from a device contact or from CopyFromContactInfo. Reading a contact first needs
 * the ReadContacts permission; the permission result and then the picker result arrive in separate
 * callbacks, told apart by their request codes. Each fill overwrites every field, refreshes the
 * form and marks the view model as modified.
 */
using System;
using System.Collections.Generic;

using AndroidX.AppCompat.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Views;
using AndroidX.Core.Content;
using Android.Runtime;

using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App
{
    public class ProjectContactFragment : ProjectInfoFragment<IContactInfo>
    {
        /// <summary>
        /// Builds a contact section (name, email, phone, mobile, fax, memo) and an address section
        /// (street, city, state, country, zip code). Each item reads from and writes back to one
        /// property of the bound IContactInfo.
        /// </summary>
        private class ContactInfoLayout : DetailItemsLayout<IContactInfo>
	    {
            public ContactInfoLayout(Context context) : base(context)
            {
            }

            protected override List<DetailSection> InitDetailSections()
            {
                List<DetailSection> sections = new List<DetailSection>();
                DetailSection contactSection = new DetailSection(this);
                sections.Add(contactSection);

                contactSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.name),
                    Getter = c => c.Name,
                    Setter = (c, s) => c.Name = s
                });
                contactSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.email),
                    InputType = InputTypes.TextVariationEmailAddress,
                    Getter = c => c.Email,
                    Setter = (c, s) => c.Email = s
                });
                contactSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.phone),
                    InputType = InputTypes.ClassPhone,
                    Getter = c => c.Phone,
                    Setter = (c, s) => c.Phone = s
                });
                contactSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.mobile),
                    InputType = InputTypes.ClassPhone,
                    Getter = c => c.Mobile,
                    Setter = (c, s) => c.Mobile = s
                });
                contactSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.fax),
                    InputType = InputTypes.ClassPhone,
                    Getter = c => c.Fax,
                    Setter = (c, s) => c.Fax = s
                });
                contactSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.memo),
                    Getter = c => c.Memo,
                    Setter = (c, s) => c.Memo = s
                });

                // The address getters and setters go through c.Address, so the bound contact has
                // to carry an Address object.
                DetailSection addressSection = new DetailSection(this);
                sections.Add(addressSection);

                addressSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.address),
                    Getter = c => c.Address.Street,
                    Setter = (c, s) => c.Address.Street = s
                });
                addressSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.city),
                    Getter = c => c.Address.City,
                    Setter = (c, s) => c.Address.City = s
                });
                addressSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.state),
                    Getter = c => c.Address.State,
                    Setter = (c, s) => c.Address.State = s
                });
                addressSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.country),
                    Getter = c => c.Address.Country,
                    Setter = (c, s) => c.Address.Country = s
                });
                addressSection.AddItem(new EditTextItem<IContactInfo>(this)
                {
                    Title = GetString(Resource.String.zip_code),
                    Getter = c => c.Address.ZipCode,
                    Setter = (c, s) => c.Address.ZipCode = s
                });
                return sections;
            }
	    }
        /// <summary>
        /// Request codes for the permission prompt and the contact picker;
        /// OnRequestPermissionsResult and OnActivityResult use them to know which request is
        /// answering.
        /// </summary>
        private const int REQUEST_CONTACT_PERMISSION = 0;
        private const int REQUEST_READ_CONTACT = 1;

        public static ProjectContactFragment Create(string projectId)
        {
            Bundle arguments = CreateArguments(projectId);

            return new ProjectContactFragment
            {
                Arguments = arguments
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HidePreviousMenus = true;
            MenuVisible = false;

            Activity.SetTitle(Resource.String.contact_info);

            // The view model is marked modified as soon as this screen opens, before any field is
            // edited.
            ProjectInfoViewModel.Modified = true;
        }

        protected override DetailItemsLayout<IContactInfo> CreateEditLayout()
        {
            // The form is bound to the view model's current contact, so field edits change that
            // object directly.
            return new ContactInfoLayout(Context)
            {
                DataContext = ProjectInfoViewModel.CurrentContactInfo
            };
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(Resource.Menu.project_contact_menu, menu);

            // With nothing to copy from, the copy item is dropped, so ConfirmToCopyFromCustomer
            // and CopyFromCustomer run only when CopyFromContactInfo is set.
            if (ProjectInfoViewModel.CopyFromContactInfo == null)
            {
                menu.RemoveItem(Resource.Id.menu_copy_from);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_copy_from:
                    ConfirmToCopyFromCustomer();
                    break;
                case Resource.Id.menu_read_from_contact:
                    ReadFromContact();
                    break;
            }

            // Every selection, handled here or not, is also passed to the base class.
            return base.OnOptionsItemSelected(item);
        }

        private void ReadFromContact()
        {
            string permission = Android.Manifest.Permission.ReadContacts;
            // Three paths: with the permission already granted the picker opens at once; if
            // Android asks for a rationale a dialog explains it and its confirm button sends the
            // request; otherwise the request is sent directly.
            if (ContextCompat.CheckSelfPermission(Context, permission) == Android.Content.PM.Permission.Granted)
            {
                ReadContacts();
            }
            else if (ShouldShowRequestPermissionRationale(permission))
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(Context);
                builder.SetMessage(Resource.String.request_contact_permission_message);
                builder.SetPositiveButton(Resource.String.confirm, (s, e) =>
                    {
                        RequestPermissions(new[] { permission }, REQUEST_CONTACT_PERMISSION);
                    });
                builder.Show();
            }
            else
            {
                RequestPermissions(new[] { permission }, REQUEST_CONTACT_PERMISSION);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            switch (requestCode)
            {
                case REQUEST_CONTACT_PERMISSION:
                    // Opens the picker only when the first result is a grant; a denial or an empty
                    // result array, as when the request is cancelled, does nothing.
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        ReadContacts();
                    }
                    break;
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results are ignored for every request code.
            if (resultCode != (int)Android.App.Result.Ok)
                return;

            if (requestCode == REQUEST_READ_CONTACT)
            {
                // Copies every field from the picked contact, overwriting what was typed before,
                // including fields the helper returns empty.
                var info = ContactHelper.GetContactInfo(Context, data);

                var contact = EditLayout.DataContext;
                contact.Name = info.Name;
                contact.Email = info.Email;
                contact.Phone = info.Phone;
                contact.Mobile = info.Mobile;
                contact.Fax = info.Fax;
                contact.Memo = info.Memo;
                contact.Address.Street = info.Street;
                contact.Address.City = info.City;
                contact.Address.State = info.State;
                contact.Address.Country = info.Country;
                contact.Address.ZipCode = info.ZipCode;

                // The items show their own copies of the values, so they must re-read them through
                // their getters after the data context changes.
                EditLayout.RefreshAllItems();

                ProjectInfoViewModel.Modified = true;
            }
        }

        private void ReadContacts()
        {
            // Picks one entry from the device contacts; the chosen contact comes back in
            // OnActivityResult under REQUEST_READ_CONTACT.
            Intent intent = new Intent(Intent.ActionPick, ContactsContract.Contacts.ContentUri);
            StartActivityForResult(intent, REQUEST_READ_CONTACT);
        }

        private void ConfirmToCopyFromCustomer()
        {
            // Copying only runs after the user confirms; the dialog is dismissed first and no
            // cancel action is given.
            MessageDialogFragment.Create(this, GetString(Resource.String.message_copy_from_customer), GetString(Resource.String.confirm), d =>
            {
                d.Dismiss();
                CopyFromCustomer();
            }, true, 
            cancelAction: null).Show(ChildFragmentManager, string.Empty);
        }

        private void CopyFromCustomer()
        {
            var contact = ProjectInfoViewModel.CurrentContactInfo;
            var copyFrom = ProjectInfoViewModel.CopyFromContactInfo;
            contact.Name = copyFrom.Name;
            contact.Email = copyFrom.Email;
            contact.Phone = copyFrom.Phone;
            contact.Mobile = copyFrom.Mobile;
            contact.Fax = copyFrom.Fax;
            contact.Memo = copyFrom.Memo;
            // The six contact fields are always copied, but the address fields only when the
            // source has an Address; otherwise the current address stays as it was.
            var address = copyFrom.Address;
            if (address != null)
            {
                contact.Address.Street = address.Street;
                contact.Address.City = address.City;
                contact.Address.State = address.State;
                contact.Address.Country = address.Country;
                contact.Address.ZipCode = address.ZipCode;
            }

            // As with a picked contact, the form is refreshed and the view model marked modified
            // so the copied values show and get saved.
            EditLayout.RefreshAllItems();

            ProjectInfoViewModel.Modified = true;
        }
    }
}
