using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml;
using System.Text;
using Gartatec.Xmlable;

namespace Gartatec.Print
{
    /// <summary>
    /// Represents a print option that has:
    /// 1. Id
    /// 2. Title
    /// 3. Description
    /// 4. Option type
    /// 5. Whether the option is for signature
    /// 6. If the option is for signature then whether the signature
    ///    is permanent.
    /// 7. Whether the option is for selections
    /// 8. If the option is for selections then the list of available
    ///    selections.
    /// 9. The option value
    /// 
    /// </summary>
    [Xmlable("PrintOption", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintOption : IXmlable, INotifyPropertyChanged
    {
        #region implements IXmlable

        /// <summary>
        /// Image and PermanentSignature values are read as referenced file paths, and other types
        /// except Signature are read as plain text. A Signature option never reads Value, so it
        /// keeps whatever value it already had.
        /// </summary>
        public virtual void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            Id = XmlToolkit.GetAttribute(xmlEle, "Id");
            Title = XmlToolkit.GetAttribute(xmlEle, "Title");
            Description = XmlToolkit.GetAttribute(xmlEle, "Description");
            OptionType = OptionTypeFromString(XmlToolkit.GetAttribute(xmlEle, "OptionType"));
            if (OptionType == PrintOptionType.Image || OptionType == PrintOptionType.PermanentSignature)
                Value = XmlToolkit.GetUnzippedPathFromAttribute(xmlEle, cnt, "Value", null);
            else if (OptionType != PrintOptionType.Signature)
                Value = XmlToolkit.GetAttribute(xmlEle, "Value");
            NameValuesString = XmlToolkit.GetAttribute(xmlEle, "Values");
            PurposesString = XmlToolkit.GetAttribute(xmlEle, "Purposes");
            // -1 is the "no order" value, matching the field default and the default ToXml writes
            // with.
            Order = XmlToolkit.GetInt32Attribute(xmlEle, "Order", -1);
        }

        /// <summary>
        /// This mirrors FromXml. A Signature option's Value is never written, so a drawn
        /// (non-permanent) signature does not survive a save and load.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "Id", Id);
            XmlToolkit.SetAttribute(xmlEle, "Title", Title);
            XmlToolkit.SetAttribute(xmlEle, "Description", Description);
            XmlToolkit.SetAttribute(xmlEle, "OptionType", OptionTypeToString(OptionType));
            if (OptionType == PrintOptionType.Image || OptionType == PrintOptionType.PermanentSignature)
                XmlToolkit.SetReferencedFileAttribute(xmlEle, cnt, "Value", Value, null, null, RefFileType.Image);
            else if (OptionType != PrintOptionType.Signature)
                XmlToolkit.SetAttribute(xmlEle, "Value", Value);
            XmlToolkit.SetAttribute(xmlEle, "Values", NameValuesString);
            XmlToolkit.SetAttribute(xmlEle, "Purposes", PurposesString);
            XmlToolkit.SetAttribute(xmlEle, "Order", Order, -1);
        }

        #endregion
        #region implements INotifyPropertyChanged
        /// <summary>
        /// The event that is fired when a value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Make a protected notification function.
        /// </summary>
        /// <param name="prop">Name of the property that changed.</param>
        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Find option in the given set of options with the specified id.
        /// </summary>
        /// <param name="items">The set of options.</param>
        /// <param name="id">The Id of the option.</param>
        /// <returns>The found option, otherwise returns null.</returns>
        public static PrintOption FindOption(IEnumerable<PrintOption> items, string id)
        {
            // A null set or a null or empty id never matches. If several options share an id, the
            // first wins, and the comparison is ordinal and case-sensitive.
            if (items == null || string.IsNullOrEmpty(id))
                return null;
            foreach (PrintOption po in items)
            {
                if (po.Id == id)
                    return po;
            }
            return null;
        }

        /// <summary>
        /// Gets the page order of the option . The option represents a page. A page can use another
        /// page's lable to display its lable. The page option's Id is formatted as pageName_?.
        /// Return -1 if the specified option is null.
        /// </summary>
        /// <param name="items">The set to search for reference option.</param>
        /// <param name="po">The option that is used to find its page order.</param>
        /// <returns>The page order.</returns>
        public static int GetOptionPageOrder(IEnumerable<PrintOption> items, PrintOption po)
        {
            // For "Page2_side" the part before the first '_' is "Page2", so the order of the
            // option with Id "Page2" is returned. An id starting with '_' is looked up unchanged.
            string id = po == null ? null : po.Id;
            if (string.IsNullOrEmpty(id))
                return -1;
            int pos = id.IndexOf('_');
            if (pos < 0) // no '_', so the id doesn't upropriate others as its label.
                return po.Order;
            if (pos > 0) // non prefix adjacent '_', truncate it.
                id = id.Substring(0, pos);
            po = FindOption(items, id);
            if (po == null) // no reference option exists.
                return -1;
            return po.Order;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Bool is also what OptionTypeFromString falls back to, so a missing or unknown type and a
        /// new option agree.
        /// </summary>
        private PrintOptionType _pot = PrintOptionType.Bool;

        private ObservableCollection<KeyValuePair<string, string>> _nameValues = new ObservableCollection<KeyValuePair<string, string>>();
        private ObservableCollection<string> _purposes = new ObservableCollection<string>();

        private int _order = -1;

        /// <summary>
        /// Gets or sets option id.
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                // Setters raise PropertyChanged only on a real change, and strings compare
                // ordinally.
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets option title.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title == value) return;
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Gets or sets option description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets option type.
        /// </summary>
        public PrintOptionType OptionType
        {
            get { return _pot; }
            set
            {
                if (_pot == value) return;
                _pot = value;
                OnPropertyChanged("OptionType");
            }
        }

        /// <summary>
        /// Gets whether the option is main item.
        /// </summary>
        public bool IsMainItem { get { return IsSignatureItem ? false : !IsMisc; } }

        /// <summary>
        /// Gets whether the option is miscellaneous item.
        /// </summary>
        public bool IsMiscItem { get { return IsSignatureItem ? false : IsMisc; } }

        /// <summary>
        /// Gets whether the option is signature item.
        /// </summary>
        public bool IsSignatureItem
        {
            get { return OptionType == PrintOptionType.Signature || OptionType == PrintOptionType.PermanentSignature; }
        }

        /// <summary>
        /// Gets or sets option value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
                _value = value;
                OnPropertyChanged("Value");
                // BoolValue is derived from Value, so its listeners must be told too.
                OnPropertyChanged("BoolValue");
            }
        }

        /// <summary>
        /// Gets or sets boolean value.
        /// </summary>
        public bool BoolValue
        {
            // Only "true", after trimming and ignoring case, reads as true. So " TRUE " is true,
            // while "yes", "1" and null are false.
            get { return Value == null || Value.Length == 0 ? false : (string.Compare(Value.Trim(), "true", true) == 0 ? true : false); }
            // False is stored as an empty string, not "false", and both read back as false.
            set { Value = value ? "true" : ""; }
        }

        /// <summary>
        /// Gets name-values. Null means no selection available.
        /// </summary>
        public IList<KeyValuePair<string, string>> NameValues { get { return _nameValues; } }

        /// <summary>
        /// Gets the value of the specified name in the name-values.
        /// </summary>
        /// <param name="name">The name to look for.</param>
        /// <returns>The found value, otherwise returns null.</returns>
        public string GetValue(string name)
        {
            // Returns the first pair with a matching name. Null means either a null name or no
            // match.
            if (name == null)
                return null;
            foreach (var nv in _nameValues)
            {
                if (name == nv.Key)
                    return nv.Value;
            }
            return null;
        }

        /// <summary>
        /// Gets name-values string list or null if no selection available.
        /// </summary>
        /// <remarks>
        /// When <paramref name="value"/> is null or empty then the <see cref="PrintOption.NameValues"/>
        /// will be empty. String list format is "name1,value1|name2,value2"
        /// </remarks>
        public string NameValuesString
        {
            get
            {
                // Returns null rather than an empty string, so an empty list round-trips through
                // the setter as cleared.
                if (_nameValues.Count == 0) return null;
                var sb = new StringBuilder();
                foreach (var nv in _nameValues)
                {
                    sb.Append(sb.Length == 0 ? string.Empty : "|");
                    sb.Append(nv.Key);
                    sb.Append(',');
                    sb.Append(nv.Value);
                }
                return sb.ToString();
            }
            set
            {
                // Assigning always replaces the whole list. Null or empty leaves it empty.
                _nameValues.Clear();
                if (string.IsNullOrEmpty(value))
                    return;
                var strs = value.Split('|');
                foreach (string str in strs)
                {
                    // "Yes,1|No" gives (Yes,1) and (No,No). Text after a second comma is dropped,
                    // so "a,b,c" gives (a,b), and an empty segment gives ("",""). Names or values
                    // holding ',' or '|' do not round-trip.
                    var pair = str.Split(',');
                    if (pair.Length == 0)
                    {
                        continue;
                    }
                    if (pair.Length > 1)
                        _nameValues.Add(new KeyValuePair<string, string>(pair[0], pair[1]));
                    else
                        _nameValues.Add(new KeyValuePair<string, string>(pair[0], pair[0]));
                }
            }
        }

        /// <summary>
        /// Gets option purposes, like view, print, email, etc. Null means no limitation.
        /// </summary>
        public IList<string> Purposes { get { return _purposes; } }

        /// <summary>
        /// Gets purposes string list.
        /// </summary>
        /// <remarks>
        /// Return null when the purposes is empty. Return a string list when
        /// purposes is not empty with format 'purpose1|purpose2' like view|print.
        /// </remarks>
        public string PurposesString
        {
            get
            {
                // Empty gives null, matching the "no limitation" meaning of an empty list.
                if (_purposes.Count == 0) return null;
                var sb = new StringBuilder();
                foreach (var pur in _purposes)
                {
                    sb.Append(sb.Length == 0 ? string.Empty : "|");
                    sb.Append(pur);
                }
                return sb.ToString();
            }
            set
            {
                _purposes.Clear();
                if (string.IsNullOrEmpty(value)) return;
                // Empty segments and duplicates are kept, so "view||print" yields three entries,
                // one of them "".
                var strs = value.Split('|');
                foreach (string str in strs)
                    _purposes.Add(str);
            }
        }

        /// <summary>
        /// Gets the page display order of the option.
        /// </summary>
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order == value)
                    return;
                _order = value;
                OnPropertyChanged("Order");
            }
        }

        /// <summary>
        /// Gets whether the option is visible on the specified purpose.
        /// </summary>
        /// <param name="purpose">The purpose to display, like Print. View etc.</param>
        /// <returns>Return true when the option is visible, otherwise, return false.</returns>
        /// <remarks>
        /// For boolean options, they can act as a switcher for the document page. The switcher
        /// page setting is in the format page_side.
        /// </remarks>
        public bool IsVisibleOn(string purpose)
        {
            // An empty purpose means no filter, so every option is visible.
            if (string.IsNullOrEmpty(purpose))
                return true;
            if (IsMainItem)
            {
                // A main item with no purposes is always visible, even a Bool without '_'.
                if (Purposes.Count == 0) return true; // no limitation
                if (!Purposes.Contains(purpose)) return false; // not on the purpose list
                // boolean option without '_' is hidden.
                return (OptionType != PrintOptionType.Bool) || (Id.IndexOf('_') >= 0);
            }
            // Misc and signature items are visible when unrestricted or when the purpose is
            // listed, with no Bool or '_' rule.
            return Purposes.Count == 0 || Purposes.Contains(purpose);
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Convert option type into string.
        /// </summary>
        /// <param name="value">Option type</param>
        /// <returns>String of option type.</returns>
        public static string OptionTypeToString(PrintOptionType value)
        {
            // The enum name is written, which OptionTypeFromString parses back.
            return value.ToString();
        }

        /// <summary>
        /// Convert string to PrintOptionType.
        /// </summary>
        /// <param name="str">String of option type.</param>
        /// <returns>An <see cref="PrintOptionType"/> object.</returns>
        public static PrintOptionType OptionTypeFromString(string str)
        {
            // Null, empty or unparsable text falls back to Bool instead of failing the load.
            // Parsing trims and ignores case, and Enum.Parse also accepts numeric text.
            if (string.IsNullOrEmpty(str))
                return PrintOptionType.Bool;
            try
            {
                return (PrintOptionType)Enum.Parse(typeof(PrintOptionType), str.Trim(), true);
            }
            catch (Exception)
            {
                return PrintOptionType.Bool;
            }
        }

        #endregion

        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PrintOption() { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="rhs">The source object.</param>
        public PrintOption(PrintOption rhs)
        {
            // A null source leaves a default option: Bool type, empty lists and Order -1.
            if (rhs == null) return;
            Id = rhs.Id;
            Title = rhs.Title;
            Description = rhs.Description;
            Value = rhs.Value;
            OptionType = rhs.OptionType;
            // The lists are refilled rather than shared, so editing the copy's choices or purposes
            // does not touch rhs.
            _nameValues.Clear();
            foreach (var nv in rhs._nameValues)
                _nameValues.Add(nv);
            _purposes.Clear();
            foreach (var pu in rhs._purposes)
                _purposes.Add(pu);
            _order = rhs._order;
        }

        /// <summary>
        /// Is the option miscellaneous item.
        /// </summary>
        /// <remarks>
        /// Misc item's Id is start with "Misc".
        /// </remarks>
        public bool IsMisc { get { return !string.IsNullOrEmpty(Id) && Id.StartsWith("Misc", StringComparison.InvariantCultureIgnoreCase); } }

        #endregion

        #region Private variables

        private string _id;
        private string _title;
        private string _description;
        private string _value;

        #endregion
    }
}
