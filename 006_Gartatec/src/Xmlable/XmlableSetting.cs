namespace Gartatec.Xmlable
{
    /// <summary>
    /// Process-wide serialization settings.
    /// </summary>
    public static class XmlableSetting
    {
        /// <summary>
        /// When true, formatters write shared objects flat, in a section after the root, instead
        /// of nested where they are first met.
        /// </summary>
        public static bool IsFlatXml { get; set; }
    }
}
