/*
 * Serializable HTML form document that holds a name, a main HTML file and a list of support files,
 * and lives inside a zipped sub-contents container. FromXml resolves the stored file references to
 * unzipped paths, and ToXml writes them back as referenced files. The display name falls back to
 * cloud sync metadata kept in the sub-contents. Replacing the sub-contents notifies subscribers
 * through an event manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Log;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.Model
{
    [Xmlable("HtmlForm", IsUnique = true)]
    public class HtmlForm : IHtmlForm
    {
        public HtmlForm() { }

        #region IHtmlForm Members
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        public string HtmlFormName
        {
            // An explicitly set name wins. Otherwise the name in the sub-contents' cloud sync
            // metadata is used, looked up without creating it, and an empty string results when
            // neither exists.
            get
            {
                if (!string.IsNullOrEmpty(_name))
                    return _name;
                ICloudSyncMeta meta = CloudSyncMetaStore.GetCloudSyncMeta(
                    SubContents, false);
                if (meta != null && !string.IsNullOrEmpty(meta.Name))
                    return meta.Name;
                return string.Empty;
            }
        }
        public string HtmlFile
        {
            get { return this._htmlFile; }
            set { this._htmlFile = value; }
        }
        public IList<string> SupportFiles
        {
            get { return this._supportFiles; }
        }
        #endregion

        #region IXmlable Members
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            this._name = xmlEle.GetAttribute("name");
            // The form's pages are extracted as files beside each other, as the web view opens them.
            this._htmlFile = xmlEle.GetUnzippedPathFromAttribute(cnt, "htmlFile", XmlZip.UnzipAsFileResolver);
            xmlEle.FromChildElementPath(cnt, "supportFiles", _supportFiles, XmlZip.UnzipAsFileResolver);
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("name", this._name);
            // Only the main file is marked as an HTML reference; the support files are written as
            // child element paths.
            xmlEle.SetReferencedFileAttribute(cnt, "htmlFile",
                _htmlFile, null, null, RefFileType.HTML);
            xmlEle.ToChildElementPath(cnt, "supportFiles", _supportFiles);
        }
        #endregion

        #region IXmlZipable Members
        public string XmlZipBaseFolder
        {
            get { return _xmlZipBaseFolder; }
            set { _xmlZipBaseFolder = value; }
        }
        public IXmlZipSubContents SubContents
        {
            get { return _subContents; }
            // The event is raised even when the same object is assigned again, because there is no
            // equality check.
            set
            {
                // NotNull is enforced by model document.
                if (value == null)
                    throw new ArgumentNullException();

                _subContents = value;
                OnSubContentsChanged();
            }
        }

        /// <summary>
        /// Handlers are kept by the event handler manager rather than a plain delegate field, and
        /// OnSubContentsChanged delivers through it.
        /// </summary>
        public event EventHandler SubContentsChanged
        {
            add { _SubContentsChangedMgr.AddHandler(value); }
            remove { _SubContentsChangedMgr.RemoveHandler(value); }
        }
        protected void OnSubContentsChanged()
        {
            _SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }
        #endregion

        private string _xmlZipBaseFolder;
        private string _name;
        private string _htmlFile;
        /// <summary>
        /// Starts with a fresh sub-contents object, so SubContents is non-null before any
        /// assignment.
        /// </summary>
        private IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
        private List<string> _supportFiles = new List<string>();
        private IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
    }
}
