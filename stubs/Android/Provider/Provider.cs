// Stand-in for the Android host: the content providers' names (MediaStore, ContactsContract, Settings,
// OpenableColumns). Their tables are empty on the stand-in phone.
namespace Android.Provider
{
    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name";
        public const string Size = "_size";
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");

                public static string InsertImage(Android.Content.ContentResolver cr, string imagePath, string name, string description) => null;
            }
        }

        public static class MediaColumns
        {
            public const string Data = "_data";
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
            public const string RelativePath = "relative_path";
        }
    }

    public enum PhoneDataKind
    {
        Custom = 0,
        Home = 1,
        Mobile = 2,
        Work = 3,
        FaxWork = 4,
        FaxHome = 5,
        Pager = 6,
        Other = 7,
    }

    public enum AddressDataKind
    {
        Custom = 0,
        Home = 1,
        Work = 2,
        Other = 3,
    }

    public enum EmailDataKind
    {
        Custom = 0,
        Home = 1,
        Work = 2,
        Other = 3,
        Mobile = 4,
    }

    public static class ContactsContract
    {
        public static class Contacts
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/contacts");

            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
                public const string HasPhoneNumber = "has_phone_number";
                public const string LookupKey = "lookup";
            }
        }

        public static class Data
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data");
        }

        public static class CommonDataKinds
        {
            public static class Phone
            {
                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/phones");
                public const string Number = "data1";
                public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
            }

            public static class Email
            {
                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/emails");
                public const string Address = "data1";
                public const string ContentItemType = "vnd.android.cursor.item/email_v2";
            }

            public static class StructuredPostal
            {
                public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.contacts/data/postals");
                public const string FormattedAddress = "data1";
                public const string ContentItemType = "vnd.android.cursor.item/postal-address_v2";
            }
        }
    }

    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The stand-in phone's settings: its id is fixed, other settings unset.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name) => name == AndroidId ? "0123456789abcdef" : null;
        }

        public static class System
        {
            public static string GetString(Android.Content.ContentResolver resolver, string name) => null;
        }
    }
}
