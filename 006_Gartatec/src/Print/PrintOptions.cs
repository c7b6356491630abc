using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Print
{
    /// <summary>
    /// Represents a print options that has a set of options.
    /// </summary>
    [Xmlable("PrintOptions", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintOptions : IXmlable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintOptions() { }

        #region Public properties

        /// <summary>
        /// Gets all options.
        /// </summary>
        public IList<PrintOption> Items { get { return _options; } }

        /// <summary>
        /// Gets the main options.
        /// </summary>
        public IEnumerable<PrintOption> MainItems
        {
            // This applies the same filter as PrintOption.IsMainItem. Items are yielded lazily, so
            // changing Items while enumerating throws.
            get
            {
                foreach (var po in _options)
                {
                    if (po.OptionType == PrintOptionType.Signature || po.OptionType == PrintOptionType.PermanentSignature)
                        continue;
                    if (po.IsMisc)
                        continue;
                    yield return po;
                }
            }
        }

        /// <summary>
        /// Gets the miscellaneous options. Using "Misc.*" to name a miscellaneous option.
        /// </summary>
        public IEnumerable<PrintOption> MiscItems
        {
            // A signature option whose Id starts with "Misc" is excluded here and appears only in
            // SignatureItems.
            get
            {
                foreach (var po in _options)
                {
                    if (!po.IsMiscItem)
                        continue;
                    yield return po;
                }
            }
        }

        /// <summary>
        /// Gets all of signature options.
        /// </summary>
        public IEnumerable<PrintOption> SignatureItems
        {
            get
            {
                foreach (var po in _options)
                {
                    if (!po.IsSignatureItem)
                        continue;
                    yield return po;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///  Clear all options.
        /// </summary>
        public void Clear()
        {
            _options.Clear();
        }

        /// <summary>
        /// Copy to this object from the specified one.
        /// </summary>
        /// <param name="rhs">The object to copy from.</param>
        public void CopyFrom(PrintOptions rhs)
        {
            // A null source empties this object rather than being ignored.
            if (rhs == null)
            {
                Clear();
                return;
            }
            // Without this check, Clear would empty rhs before its items were copied, losing
            // everything.
            if (rhs == this) return;
            Clear();
            foreach (var po in rhs.Items)
            {
                // Each option is duplicated through the copy constructor, so the two sets share no
                // option objects.
                _options.Add(new PrintOption(po));
            }
        }

        #endregion

        #region implements IXmlable

        /// <summary>
        /// Initialize object from the specified Xml element node. <see cref="IXmlable.FromXml"/>
        /// </summary>
        /// <param name="xmlEle">The xml element node to get value from.</param>
        /// <param name="cnt"></param>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.FromChildElement(xmlEle, cnt, "items", _options);
        }

        /// <summary>
        /// Retrieve the current values of the fields and properties to the specified
        /// Xml element node. <see cref="IXmlable.ToXml"/>
        /// </summary>
        /// <param name="xmlEle">The xml element to save to.</param>
        /// <param name="cnt"></param>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElement(xmlEle, cnt, "items", _options, null);
        }

        #endregion

        /// <summary>
        /// Items exposes this same list, so callers add and remove options in place.
        /// </summary>
        private List<PrintOption> _options = new List<PrintOption>();
    }
}
