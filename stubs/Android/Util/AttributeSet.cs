// Stand-in for the Android host: IAttributeSet, the attributes of one element of a layout file, as
// LayoutInflater hands them to a view's (Context, IAttributeSet) constructor.
using System.Collections.Generic;

namespace Android.Util
{
    public interface IAttributeSet
    {

        string GetAttributeValue(string namespaceUri, string name);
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
    }
}
