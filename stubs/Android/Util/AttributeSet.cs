// Stand-in for the Android host: IAttributeSet, the attributes of one element of a layout file, as
// LayoutInflater hands them to a view's (Context, IAttributeSet) constructor.
using System.Collections.Generic;

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceUri, string name);

        int GetAttributeResourceValue(string namespaceUri, string name, int defaultValue);

        bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue);

        int GetAttributeIntValue(string namespaceUri, string name, int defaultValue);
    }

    /// <summary>The attributes of one layout element, by their local names (android:text and app:text alike).</summary>
    public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public XmlAttributeSet(string elementName) { ElementName = elementName; }

        /// <summary>The tag that named the view (a widget's short name or a class's full name).</summary>
        public string ElementName { get; }

        public void Add(string name, string value) => items.Add(new KeyValuePair<string, string>(name, value));

        /// <summary>The raw value of an attribute by local name, or null.</summary>
        public string this[string name]
        {
            get
            {
                foreach (var item in items) if (item.Key == name) return item.Value;
                return null;
            }
        }

        public int AttributeCount => items.Count;

        public string GetAttributeName(int index) => items[index].Key;

        public string GetAttributeValue(int index) => items[index].Value;

        public string GetAttributeValue(string namespaceUri, string name) => this[name];

        public int GetAttributeResourceValue(string namespaceUri, string name, int defaultValue)
        {
            string v = this[name];
            return v == null ? defaultValue : Android.Content.Res.Resources.System.GetIdentifierOf(v, defaultValue);
        }

        public bool GetAttributeBooleanValue(string namespaceUri, string name, bool defaultValue) =>
            bool.TryParse(this[name], out var b) ? b : defaultValue;

        public int GetAttributeIntValue(string namespaceUri, string name, int defaultValue) =>
            int.TryParse(this[name], out var i) ? i : defaultValue;
    }
}
