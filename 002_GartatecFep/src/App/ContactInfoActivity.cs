/*
 * Edits a contact record on an Android screen and reports back whether anything changed. A caller
 * builds the launch intent with CreateIntent, which stores the contact objects in ParameterPool
 * under new GUID keys and passes only the keys as extras. InitParameters reads the objects back
 * from those keys. The edit layout is bound to the project address when one was given, and to the
 * project owner otherwise. Field edits, copying the owner's data, and importing a picked phone
 * contact all set a modified flag. Leaving by home or back turns that flag into a result extra,
 * which GetModelModifyResult reads.
 */
namespace Gartatec.Fep.App;

using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Content.PM;
using AndroidX.Core.Content;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;

[Activity(Label = "@string/contact",
        ConfigurationChanges=ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
public class ContactInfoActivity : DetailItemsActivity<IContactInfo>
{
    /// <summary>
    /// Owner contact, which is always passed in; it is the edited record only when no project
    /// address was given.
    /// </summary>
    private IContactInfo _projectOwner;
    /// <summary>
    /// Optional, and null when CreateIntent got no address; that also removes the
    /// copy-from-customer menu entry and makes the owner the edited record.
    /// </summary>
    private IContactInfo _projectAddress;

    /// <summary>
    /// Set by every change path and sent back in the result; nothing resets it to false once it is
    /// set.
    /// </summary>
    private bool _fepModelModified = false;
    private const string PROJECT_OWNER_KEY = "project_owner_key";
    private const string PROJECT_ADDRESS_KEY = "project_address_key";
    private const string MODIFY_RESULT_KEY  = "modify_result_key";

    public static Intent CreateIntent(Context context, IContactInfo projectOwner, IContactInfo projectAddress = null)
    {
        // The objects are not put into the intent themselves; each gets a new GUID key in
        // ParameterPool, and only the key string travels as an extra.
        var projectOwnerKey = Guid.NewGuid().ToString();
        ParameterPool.Instance.PutParameter(projectOwnerKey, projectOwner);
        var intent = new Intent(context, typeof(ContactInfoActivity)).PutExtra(PROJECT_OWNER_KEY, projectOwnerKey);
        // No address extra is written when the address is null, so InitParameters finds a null key
        // and leaves _projectAddress null.
        if (projectAddress != null)
        {
            var projectAddressKey = Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(projectAddressKey, projectAddress);
            intent.PutExtra(PROJECT_ADDRESS_KEY, projectAddressKey);
        }
        return intent;
    }

    protected override void InitParameters()
    {
        base.InitParameters();

        var projectOwnerKey = Intent.GetStringExtra(PROJECT_OWNER_KEY);
        _projectOwner = ParameterPool.Instance.GetParameter<IContactInfo>(projectOwnerKey);

        var projectAddressKey = Intent.GetStringExtra(PROJECT_ADDRESS_KEY);
        if (!string.IsNullOrEmpty(projectAddressKey))
        {
            _projectAddress = ParameterPool.Instance.GetParameter<IContactInfo>(projectAddressKey);
        }

        // Any field edit in the layout marks the model as modified; the changed item passed to the
        // callback is ignored.
        ValueChanged = i => _fepModelModified = true;
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        MenuInflater.Inflate(Resource.Menu.menu_contact, menu);
        // Copying from the customer needs a separate target record, so the entry is dropped when
        // only the owner is being edited.
        if (_projectAddress == null)
        {
            menu.RemoveItem(Resource.Id.copy_from_customer);
        }
        return true;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            case Resource.Id.copy_from_customer:
                CopyFromCustomer();
                break;
            case Resource.Id.import_contact:
                // Without read-contacts permission the picker is not started here;
                // OnRequestPermissionsResult starts it once permission is granted.
                if (PermissionManager.CheckReadContactPermission(this))
                {
                    ReadContacts();
                }
                else
                {
                    PermissionManager.RequestReadContactPermission(this);
                }
                break;
        }
        // Base handling runs for every item, including the two handled above.
        return base.OnOptionsItemSelected(item);
    }

    void ReadContacts()
    {
        var intent = new Intent(Intent.ActionPick, ContactsContract.Contacts.ContentUri);
        // The request code 603 is matched again in OnActivityResult to recognise the picker's
        // answer.
        StartActivityForResult(intent, 603);
    }

    /// <summary>
    /// Overwrites the project address with the owner's fields; it is only reachable from the menu
    /// entry, which exists only when _projectAddress is set.
    /// </summary>
    private void CopyFromCustomer()
    {
        _projectAddress.Name = _projectOwner.Name;
        _projectAddress.Email = _projectOwner.Email;
        _projectAddress.Phone = _projectOwner.Phone;
        _projectAddress.Mobile = _projectOwner.Mobile;
        _projectAddress.Fax = _projectOwner.Fax;
        _projectAddress.Memo = _projectOwner.Memo;
        var customerAddress = _projectOwner.Address;
        // When the owner has no address, the target's address fields keep their current values,
        // while the other six fields are still copied.
        if (customerAddress != null)
        {
            _projectAddress.Address.Street = customerAddress.Street;
            _projectAddress.Address.City = customerAddress.City;
            _projectAddress.Address.State = customerAddress.State;
            _projectAddress.Address.Country = customerAddress.Country;
            _projectAddress.Address.ZipCode = customerAddress.ZipCode;
        }
        // The values were changed on the model directly, so the items must read them again to show
        // the new text.
        EditLayout.RefreshAllItems();

        _fepModelModified = true;
    }

    protected override DetailItemsLayout<IContactInfo> CreateEditLayout()
    {
        // The address takes precedence when both exist; for example, when opened with the owner
        // only, the layout edits the owner.
        var contact = (_projectAddress ?? _projectOwner);
        return new ContactInfoLayout(this) { DataContext = contact };
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
    {
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

        // The request code is the one PermissionManager asks read-contact permission with; only
        // the first grant result is checked.
        if (requestCode == PermissionManager.READ_CONTACT_PERMISSIONS_REQUEST_CODE && grantResults.Length > 0
            && grantResults[0] == Permission.Granted)
        {
            ReadContacts();
        }
    }

    protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        // Results with other request codes, and cancelled picks, are ignored.
        if (requestCode == 603 && resultCode == Result.Ok)
        {
            var contactInfo = ContactHelper.GetContactInfo(this, data);
            // The picked contact overwrites whichever record the layout is bound to, all eleven
            // fields including the five address fields.
            var detailInfo = EditLayout.DataContext;
            detailInfo.Name = contactInfo.Name;
            detailInfo.Email = contactInfo.Email;
            detailInfo.Phone = contactInfo.Phone;
            detailInfo.Mobile = contactInfo.Mobile;
            detailInfo.Fax = contactInfo.Fax;
            detailInfo.Memo = contactInfo.Memo;
            detailInfo.Address.Street = contactInfo.Street;
            detailInfo.Address.City = contactInfo.City;
            detailInfo.Address.State = contactInfo.State;
            detailInfo.Address.Country = contactInfo.Country;
            detailInfo.Address.ZipCode = contactInfo.ZipCode;
            EditLayout.RefreshAllItems();

            _fepModelModified = true;
        }
    }

    protected override void OnHomeItemSelected()
    {
        SetResultIntent();
        Finish();
    }

    public override void OnBackPressed()
    {
        SetResultIntent();
        Finish();
    }

    /// <summary>
    /// Always reports Result.Ok; whether anything changed travels in the extra, so leaving by home
    /// and leaving by back both return it.
    /// </summary>
    private void SetResultIntent()
    {
        var resultIntent = new Intent();
        resultIntent.PutExtra(MODIFY_RESULT_KEY, _fepModelModified);
        SetResult(Result.Ok, resultIntent);
    }

    #region Static Public Methods
    /// <summary>
    /// A null intent and a missing extra both read as not modified.
    /// </summary>
    public static bool GetModelModifyResult(Intent intent)
    {
        return intent!=null && intent.GetBooleanExtra(MODIFY_RESULT_KEY, false);
    }
    #endregion
}
