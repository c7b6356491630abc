/*
 * Reads a picked contact into a ContactInfo of plain strings. GetContactInfo first queries the URI
 * carried by the intent for the contact's id and closes that cursor. It then reads every row of
 * the contacts Data table for that id and maps each row to fields by its mimetype. Fields with no
 * matching row stay null, and when several rows of one kind exist the last one read wins.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.Provider;

namespace Gartatec.Droid.Utils
{
    public static class ContactHelper
    {
        /// <summary>
        /// Flat holder of the fields read from one contact; any field may be null.
        /// </summary>
        public class ContactInfo
        {
            public string Name { get; set; }
            public string Email { get; set; }
            public string Phone { get; set; }
            public string Mobile { get; set; }
            public string Fax { get; set; }
            public string Memo { get; set; }
            public string Street { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string Country { get; set; }
            public string ZipCode { get; set; }
        }

        public static ContactInfo GetContactInfo(Context context, Intent data)
        {
            var contactInfo = new ContactInfo();
            // data.Data is the contact URI; only the first row of this cursor is used, for its
            // contact id.
            var contactData = context.ContentResolver.Query(data.Data, null, null, null, null);
            contactData.MoveToFirst();
            var contactId = contactData.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.Id);
            var id = contactData.GetString(contactId);
            // The id is copied out before closing, so the first cursor is released before the Data
            // query opens.
            if (!contactData.IsClosed)
            {
                contactData.Close();
            }
            // Each Data row holds one item of the contact, such as a name, a phone number or an
            // address, with its value in the generic data1 to data10 columns.
            using (var personalInfo = context.ContentResolver.Query(ContactsContract.Data.ContentUri, null, "contact_id = ?", new[] { id }, null))
            {
                while (personalInfo.MoveToNext())
                {
                    // The mimetype column decides how the generic data columns are read; rows of
                    // any other mimetype are skipped.
                    var type = personalInfo.GetString(personalInfo.GetColumnIndex("mimetype"));
                    switch (type)
                    {
                        case "vnd.android.cursor.item/name":
                            // For name rows data1 is the display name.
                            contactInfo.Name = personalInfo.GetString(personalInfo.GetColumnIndex("data1"));
                            break;
                        case "vnd.android.cursor.item/phone_v2":
                            {
                                var numberColumn = personalInfo.GetColumnIndex("data1");
                                // For phone rows data1 is the number and data2 the phone type
                                // code.
                                var typeColumn = personalInfo.GetColumnIndex("data2");
                                var phoneType = personalInfo.GetInt(typeColumn);
                                // Only mobile, home and home fax numbers are kept; numbers of any
                                // other type are left unused.
                                switch ((PhoneDataKind)phoneType)
                                {
                                    case PhoneDataKind.Mobile:
                                        {
                                            contactInfo.Mobile = personalInfo.GetString(numberColumn);
                                            break;
                                        }
                                    case PhoneDataKind.Home:
                                        {
                                            contactInfo.Phone = personalInfo.GetString(numberColumn);
                                            break;
                                        }
                                    case PhoneDataKind.FaxHome:
                                        {
                                            contactInfo.Fax = personalInfo.GetString(numberColumn);
                                            break;
                                        }
                                }
                            }
                            break;
                        case "vnd.android.cursor.item/email_v2":
                            contactInfo.Email = personalInfo.GetString(personalInfo.GetColumnIndex("data1"));
                            break;
                        case "vnd.android.cursor.item/note":
                            {
                                contactInfo.Memo = personalInfo.GetString(personalInfo.GetColumnIndex("data1"));
                                break;
                            }
                        case "vnd.android.cursor.item/postal-address_v2":
                            {
                                var typeColumn = personalInfo.GetColumnIndex("data2");
                                var addressType = personalInfo.GetInt(typeColumn);
                                // Only home addresses are read; data4 is street, data7 city, data8
                                // region, data9 postcode and data10 country.
                                if ((AddressDataKind)addressType == AddressDataKind.Home)
                                {
                                    contactInfo.Street = personalInfo.GetString(personalInfo.GetColumnIndex("data4"));
                                    contactInfo.City = personalInfo.GetString(personalInfo.GetColumnIndex("data7"));
                                    contactInfo.Country = personalInfo.GetString(personalInfo.GetColumnIndex("data10"));
                                    contactInfo.State = personalInfo.GetString(personalInfo.GetColumnIndex("data8"));
                                    contactInfo.ZipCode = personalInfo.GetString(personalInfo.GetColumnIndex("data9"));
                                }
                                break;
                            }
                    }
                }
                personalInfo.Close();
            }
            return contactInfo;
        }
    }
}
