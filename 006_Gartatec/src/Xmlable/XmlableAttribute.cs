using System;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Marks a class as Xmlable under an element name. Unique objects are written once and
    /// referred to by id elsewhere; OnlyRefByOwner objects are always written in place by their
    /// owner; AutoLazy unique objects are written where first met and referred to after that.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false, AllowMultiple = false)]
    public sealed class XmlableAttribute : Attribute
    {
        public string xmlTag;

        public XmlableAttribute()
        {
        }

        public XmlableAttribute(string xmlTag)
        {
            this.xmlTag = xmlTag;
        }

        public string XmlTag
        {
            get { return xmlTag; }
            set { xmlTag = value; }
        }

        public bool IsUnique { get; set; }
        public bool OnlyRefByOwner { get; set; }
        public bool AutoLazy { get; set; }
    }
}
