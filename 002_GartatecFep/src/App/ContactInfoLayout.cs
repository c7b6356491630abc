/*
 * Builds the form for editing a contact as two sections of text items. The first section holds
 * name, email, phone, mobile, fax and memo; the second holds street, city, state, country and zip
 * code. Each item reads and writes one property of the bound contact through getter and setter
 * lambdas, so the DataContext set by the activity decides which record is edited.
 */
namespace Gartatec.Fep.App;

using System.Collections.Generic;
using Android.Text;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Model;

public class ContactInfoLayout : DetailItemsLayout<IContactInfo>
{
    /// <summary>
    /// The context and attribute constructors match the standard Android view constructors, so the
    /// layout can be built in code or inflated from XML.
    /// </summary>
    public ContactInfoLayout(Android.Content.Context context) : base(context) {}

    public ContactInfoLayout(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs) {}

    public ContactInfoLayout(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {}

    public ContactInfoLayout(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) {}

    /// <summary>
    /// Used by the Xamarin.Android runtime when it wraps an existing Java instance.
    /// </summary>
    public ContactInfoLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) {}

    /// <summary>
    /// Builds the sections in display order; the order in which items are added is the order in
    /// which the fields appear.
    /// </summary>
    protected override List<DetailSection> InitDetailSections()
    {
        var sectionList = new List<DetailSection>();

        var contactSection = new DetailSection(this);
        sectionList.Add(contactSection);
        contactSection.AddItem(
            new EditTextItem<IContactInfo>(this)
            {
                Title = GetString(Resource.String.name),
                Getter = (c =>c.Name), 
                Setter = ((c,s)=> c.Name = s)
            });

        // The email variant only changes the keyboard offered; no validation happens here.
        contactSection.AddItem(
            new EditTextItem<IContactInfo>(this)
            {
                Title = GetString(Resource.String.email),
                InputType = InputTypes.TextVariationEmailAddress,
                Getter = (c => c.Email), 
                Setter = ((c, s) => c.Email = s)
            });

        // Phone, mobile and fax share the phone input class.
        contactSection.AddItem(
            new EditTextItem<IContactInfo>(this)
            {
                Title = GetString(Resource.String.phone),
                InputType = InputTypes.ClassPhone,
                Getter = (c => c.Phone), 
                Setter = ((c, s) => c.Phone = s)
            });

        contactSection.AddItem(
            new EditTextItem<IContactInfo>(this)
            {
                Title = GetString(Resource.String.mobile),
                InputType = InputTypes.ClassPhone,
                Getter = (c => c.Mobile), 
                Setter = ((c, s) => c.Mobile = s)
            });

        contactSection.AddItem(
            new EditTextItem<IContactInfo>(this)
            {
                Title = GetString(Resource.String.fax),
                InputType = InputTypes.ClassPhone,
                Getter = (c => c.Fax), 
                Setter = ((c, s) => c.Fax = s)
            });

        // Name and memo set no InputType, so they keep the item's default.
        contactSection.AddItem(
            new EditTextItem<IContactInfo>(this)
            {
                Title = GetString(Resource.String.memo),
                Getter = (c => c.Memo),
                Setter = ((c, s) => c.Memo = s)
            });

        var addressSection = new DetailSection(this);
        sectionList.Add(addressSection);
        // Address items go through c.Address, so the bound contact needs an Address object before
        // these items are read or written.
        addressSection.AddItem(new EditTextItem<IContactInfo>(this)
        {
            Title = GetString(Resource.String.street),
            Getter= (c => c.Address.Street), 
            Setter = ((c, s) => c.Address.Street = s)
        });

        addressSection.AddItem(new EditTextItem<IContactInfo>(this)
        {
            Title = GetString(Resource.String.city),
            Getter = (c => c.Address.City), 
            Setter = ((c, s) => c.Address.City = s)
        });

        addressSection.AddItem(new EditTextItem<IContactInfo>(this)
        {
            Title = GetString(Resource.String.state),
            Getter = (c => c.Address.State), 
            Setter = ((c, s) => c.Address.State = s)
        });

        addressSection.AddItem(new EditTextItem<IContactInfo>(this)
        {
            Title = GetString(Resource.String.country),
            Getter = (c => c.Address.Country), 
            Setter = ((c, s) => c.Address.Country = s)
        });

        addressSection.AddItem(new EditTextItem<IContactInfo>(this)
        {
            Title = GetString(Resource.String.zip_code),
            Getter = (c => c.Address.ZipCode), 
            Setter = ((c, s) => c.Address.ZipCode = s)
        });

        // The list's order fixes the section order: contact details first, address second.
        return sectionList;
    }
}
