/*
 * Describes print profiles, each pairing a template id and a name with a FepPrintSetting, and a
 * collection of profiles with a designated default, all read from and written to XML through the
 * Xmlable helpers. FromXml and ToXml use the same attribute and child element names, so what ToXml
 * writes, FromXml restores. Both classes keep their own IXmlZipSubContents and raise
 * SubContentsChanged through an event manager whenever that object is replaced.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Print;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable("FepPrintProfile", IsUnique = true, OnlyRefByOwner = false)]
    public class FepPrintProfile : IXmlZipable
    {                
        /// <summary>
        /// Created up front so SubContents never returns null; the setter below keeps it that way.
        /// </summary>
        IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
        IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();

        public string TemplateId { get; set; }
        public string ProfileName { get; set; }       
        public FepPrintSetting Setting { get; set; }

        #region IXmlZipable

        private string _xmlZipBaseFolder;
        public string XmlZipBaseFolder { get { return _xmlZipBaseFolder; } set { _xmlZipBaseFolder = value; } }
        public IXmlZipSubContents SubContents
        {
            get { return _subContents; }
            set
            {
                // Null is refused, so SubContents stays non-null after any assignment; every
                // accepted assignment raises SubContentsChanged, even when the same object is
                // assigned again.
                if (value == null) throw new ArgumentNullException();
                _subContents = value;
                OnSubContentsChanged();
            }
        }
        /// <summary>
        /// Subscriptions live in the manager rather than a delegate field, and OnSubContentsChanged
        /// delivers through that same manager.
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

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            TemplateId = xmlEle.GetAttribute("TemplateId");
            ProfileName = xmlEle.GetAttribute("ProfileName");
            // The as-cast yields null when the child is absent or holds another type; the next
            // line then supplies a fresh default setting, so Setting is not null after a read.
            Setting = xmlEle.FromChildElement(cnt, "Setting") as FepPrintSetting;
            if (Setting == null) Setting = new FepPrintSetting();
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("TemplateId", this.TemplateId);
            xmlEle.SetAttribute("ProfileName", this.ProfileName);
            xmlEle.ToChildElement(cnt, "Setting", this.Setting);
        }
    }

    [Xmlable("FepPrintProfiles",IsUnique=true, OnlyRefByOwner=false)]
    public class FepPrintProfiles : IXmlZipable
    {
        IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
        IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();

        string _xmlZipBaseFolder;
        List<FepPrintProfile> _profiles = new List<FepPrintProfile>();
        FepPrintProfile _defProfile;

        
        #region IXmlZipable

        public string XmlZipBaseFolder { get { return _xmlZipBaseFolder; } set { _xmlZipBaseFolder = value; } }

        public IXmlZipSubContents SubContents
        {
            get { return _subContents; }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _subContents = value;
                OnSubContentsChanged();
            }
        }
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

        /// <summary>
        /// Returns the live list, so changes made through it alter what ToXml writes.
        /// </summary>
        public IList<FepPrintProfile> Profiles
        {
            get { return _profiles; }
        }
        public FepPrintProfile DefaultProfile
        {
            get { return _defProfile; }
            set { _defProfile = value; }
        }

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {            
            xmlEle.FromChildElement<FepPrintProfile>(cnt, "profiles", _profiles);            
            // Read separately from the list with an as-cast, so the default is null when the
            // element is missing; nothing here ties it to an entry of Profiles.
            _defProfile = xmlEle.FromChildElement(cnt, "defaultProfile") as FepPrintProfile;
        }
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {            
            xmlEle.ToChildElement<FepPrintProfile>(cnt, "profiles", _profiles);
            xmlEle.ToChildElementLazy(cnt, "defaultProfile", _defProfile);            
        }
    }
}
