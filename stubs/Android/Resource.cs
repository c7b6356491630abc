// Stand-in for the Android host: Android.Resource, the framework's own resource ids (android.R), with the
// values the stand-in gives them. Entries feeds the resource table (ids to names, "@android:type/name").
using System.Collections.Generic;

namespace Android
{
    public sealed partial class Resource
    {
        public sealed class Attribute
        {
            public const int SelectableItemBackground = 16843534;
            public const int ColorAccent = 16843829;
            public const int ColorPrimary = 16843827;
            public const int TextColorPrimary = 16842806;
            public const int ActionBarSize = 16843499;
        }

        public sealed class Color
        {
            public const int DarkerGray = 17170432;
            public const int White = 17170443;
            public const int Black = 17170444;
            public const int Transparent = 17170445;
        }

        public sealed class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
            public const int List = 16908298;
            public const int Message = 16908299;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int Title = 16908310;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Icon = 16908294;
            public const int Empty = 16908292;
            public const int AlertTitle = 16909090;
            public const int Checkbox = 16908289;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleListItemSingleChoice = 17367055;
            public const int SimpleListItemMultipleChoice = 17367056;
            public const int SimpleListItemChecked = 17367045;
            public const int SelectDialogItem = 17367057;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleDropDownItem1Line = 17367050;
        }

        public sealed class String
        {
            public const int Cancel = 17039360;
            public const int Ok = 17039370;
            public const int Yes = 17039379;
            public const int No = 17039369;
        }

        /// <summary>
        /// No styles are defined here, unlike Android's android.R.style.
        /// </summary>
        public sealed class Style
        {
        }

        /// <summary>Type, name (as Android names it) and id of each framework resource above.</summary>
        internal static IEnumerable<(string Type, string Name, int Id)> Entries => new[]
        {
            ("attr", "selectableItemBackground", Attribute.SelectableItemBackground),
            ("attr", "colorAccent", Attribute.ColorAccent),
            ("attr", "colorPrimary", Attribute.ColorPrimary),
            ("attr", "textColorPrimary", Attribute.TextColorPrimary),
            ("attr", "actionBarSize", Attribute.ActionBarSize),
            ("color", "darker_gray", Color.DarkerGray),
            ("color", "white", Color.White),
            ("color", "black", Color.Black),
            ("color", "transparent", Color.Transparent),
            ("id", "home", Id.Home),
            ("id", "content", Id.Content),
            ("id", "list", Id.List),
            ("id", "message", Id.Message),
            ("id", "text1", Id.Text1),
            ("id", "text2", Id.Text2),
            ("id", "title", Id.Title),
            ("id", "button1", Id.Button1),
            ("id", "button2", Id.Button2),
            ("id", "button3", Id.Button3),
            ("id", "icon", Id.Icon),
            ("id", "empty", Id.Empty),
            ("id", "alertTitle", Id.AlertTitle),
            ("id", "checkbox", Id.Checkbox),
            ("layout", "simple_list_item_1", Layout.SimpleListItem1),
            ("layout", "simple_list_item_2", Layout.SimpleListItem2),
            ("layout", "simple_list_item_single_choice", Layout.SimpleListItemSingleChoice),
            ("layout", "simple_list_item_multiple_choice", Layout.SimpleListItemMultipleChoice),
            ("layout", "simple_list_item_checked", Layout.SimpleListItemChecked),
            ("layout", "select_dialog_item", Layout.SelectDialogItem),
            ("layout", "simple_spinner_item", Layout.SimpleSpinnerItem),
            ("layout", "simple_spinner_dropdown_item", Layout.SimpleSpinnerDropDownItem),
            ("layout", "simple_dropdown_item_1line", Layout.SimpleDropDownItem1Line),
            ("string", "cancel", String.Cancel),
            ("string", "ok", String.Ok),
            ("string", "yes", String.Yes),
            ("string", "no", String.No),
        };

        /// <summary>The framework's values: strings and colours.</summary>
        internal static readonly Dictionary<int, string> Values = new Dictionary<int, string>
        {
            { String.Cancel, "Cancel" }, { String.Ok, "OK" }, { String.Yes, "Yes" }, { String.No, "No" },
            { Color.DarkerGray, "#FFAAAAAA" }, { Color.White, "#FFFFFFFF" }, { Color.Black, "#FF000000" }, { Color.Transparent, "#00000000" },
        };
    }

    public sealed partial class Manifest
    {
        public sealed class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
