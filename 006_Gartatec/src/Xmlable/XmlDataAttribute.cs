using System;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Names the XML attribute that a property's value is kept under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class XmlDataAttribute : Attribute
    {
        public XmlDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
