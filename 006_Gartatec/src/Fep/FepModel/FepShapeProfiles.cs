/*
 * Keeps the named wall and room profiles and the table, room and elevation templates of a model,
 * together with one copied wall profile and one copied room profile and a flag passed on when
 * pasting. Each group is stored in a List of the base profile type. The list is kept in name
 * order: additions use a binary-search insert, and renames sort the list again. Callers see each
 * list through a view typed to the concrete profile class. Every change to a list raises
 * PropertyChanged with the matching property name. The five lists and the flag are saved to and
 * loaded from XML in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model.Shapes;

using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("FepShapeProfiles", IsUnique = true)]
    public class FepShapeProfiles : IXmlZipable
    {
        /// <summary>
        /// Backing store for WallProfiles, kept sorted by name; code outside this class reaches it
        /// only through the typed view.
        /// </summary>
        List<FepShapeProfile> _wallProfiles = new List<FepShapeProfile>();
        /// <summary>
        /// View of _wallProfiles typed as FepWallProfile; it wraps the list instead of copying it,
        /// so it always shows the current contents.
        /// </summary>
        IList<FepWallProfile> _readonlyWallProfiles;

        List<FepShapeProfile> _roomProfiles = new List<FepShapeProfile>();
        IList<FepRoomProfile> _readonlyRoomProfiles;

        /// <summary>
        /// Passed to ApplyProfile on every paste and saved as an XML attribute.
        /// </summary>
        bool _setProfileWithWallHeight = false;

        /// <summary>
        /// The views are built here over the list instances created by the field initialisers, so
        /// those lists must never be replaced by new objects.
        /// </summary>
        public FepShapeProfiles()
        {
            _readonlyWallProfiles = new ListConverter<FepWallProfile, FepShapeProfile>(_wallProfiles, true);
            _readonlyRoomProfiles = new ListConverter<FepRoomProfile, FepShapeProfile>(_roomProfiles, true);

            _readonlyTableTemplates = new ListConverter<FepTableProfile, FepShapeProfile>(_tableTemplates, true);
            _readonlyRoomTemplates = new ListConverter<FepRoomProfile, FepShapeProfile>(_roomTemplates, true);
            _readonlyElevationTemplates = new ListConverter<FepElevationProfile, FepShapeProfile>(_elevationTemplates, true);;
        }
        public IList<FepWallProfile> WallProfiles
        {
            get { return _readonlyWallProfiles; }
        }

        /// <summary>
        /// Builds a profile from the wall, names it and inserts it in name order; a duplicate name
        /// is allowed.
        /// </summary>
        public FepWallProfile AddWallProfile(IWall wall, string name)
        {
            FepWallProfile p = new FepWallProfile(wall);
            p.Name = name;
            InsertProfile(_wallProfiles, p);
            OnPropertyChanged("WallProfiles");
            return p;
        }
        /// <summary>
        /// BinarySearch returns the bitwise complement of the insertion point when the name is
        /// absent. For example, with names A and C, inserting B gives ~1 = -2, and ~(-2) restores
        /// 1. When the name is present, the item goes at the index found, beside its equal. The
        /// order only holds if the list is already sorted.
        /// </summary>
        static void InsertProfile(List<FepShapeProfile> lst, FepShapeProfile item)
        {
            int index = lst.BinarySearch(item, FepShapeProfile.NameComparer);
            if (index < 0)
                index = ~index;
            lst.Insert(index, item);
        }
        /// <summary>
        /// Re-sorts after a name change, which may have broken the order. List.Sort is not stable,
        /// so equal names may swap places.
        /// </summary>
        public void SortWallProfiles()
        {
            _wallProfiles.Sort(FepShapeProfile.NameComparer);
            OnPropertyChanged("WallProfiles");
        }
        /// <summary>
        /// Null gives false; the event is raised only when something was actually removed.
        /// </summary>
        public bool RemoveWallProfile(FepWallProfile profile)
        {
            if (profile == null)
                return false;
            else
            {
                bool bRes = _wallProfiles.Remove(profile);
                if (bRes) 
                    OnPropertyChanged("WallProfiles");
                return bRes;
            }
        }

        /// <summary>
        /// Fails for a null or empty name, a null profile, or a profile not in this list. An
        /// unchanged name returns true without re-sorting or raising an event. Otherwise the whole
        /// list is re-sorted because the profile may have to move.
        /// </summary>
        public bool RenameWallProfile(FepWallProfile profile, string name)
        {
            if (string.IsNullOrEmpty(name) || profile == null || !_wallProfiles.Contains(profile))
                return false;
            if (profile.Name == name)
                return true;
            profile.Name = name;
            SortWallProfiles();
            return true;
        }


        public IList<FepRoomProfile> RoomProfiles
        {
            get { return _readonlyRoomProfiles; }
        }

        /// <summary>
        /// Same as AddWallProfile, for rooms.
        /// </summary>
        public FepRoomProfile AddRoomProfile(IRoom room, string name)
        {
            FepRoomProfile p = new FepRoomProfile(room);
            p.Name = name;
            InsertProfile(_roomProfiles, p);
            OnPropertyChanged("RoomProfiles");
            return p;
        }
        public void SortRoomProfiles()
        {
            _roomProfiles.Sort(FepShapeProfile.NameComparer);
            OnPropertyChanged("RoomProfiles");
        }
        /// <summary>
        /// False for null or for a profile not held; no event in either case.
        /// </summary>
        public bool RemoveRoomProfile(FepRoomProfile profile)
        {
            if (profile == null)
                return false;
            else
            {
                bool bRes = _roomProfiles.Remove(profile);
                if (bRes) 
                    OnPropertyChanged("RoomProfiles");
                return bRes;
            }
        }
        /// <summary>
        /// Same checks and results as RenameWallProfile, applied to the room list.
        /// </summary>
        public bool RenameRoomProfile(FepRoomProfile profile, string name)
        {
            if (string.IsNullOrEmpty(name) || profile == null || !_roomProfiles.Contains(profile))
                return false;
            if (profile.Name == name)
                return true;
            profile.Name = name;
            SortRoomProfiles();
            return true;
        }

        /// <summary>
        /// Stores the value and raises the event on every set, even when the value is unchanged.
        /// </summary>
        public bool IsSetProfileWithWallHeight
        {
            get { return _setProfileWithWallHeight; }
            set 
            { 
                _setProfileWithWallHeight = value;
                OnPropertyChanged("IsSetProfileWithWallHeight");
            }
        }

        /// <summary>
        /// Holds at most one copied profile, replaced by each copy; it is not written to XML.
        /// </summary>
        FepWallProfile _copiedWallProfile;
        public FepWallProfile CopiedWallProfile { get { return _copiedWallProfile; } }
        /// <summary>
        /// Captures a new profile from the wall and replaces any earlier copy.
        /// </summary>
        public void CopyWallProfile(IWall wall) 
        {
            _copiedWallProfile = new FepWallProfile(wall);
            OnPropertyChanged("CopiedWallProfile");
        }
        /// <summary>
        /// False when nothing has been copied; otherwise the result of ApplyProfile, using the
        /// current wall-height flag. Pasting leaves the copy in place, so it can be pasted again.
        /// </summary>
        public bool PasteWallProfile(IFepModel model, IWall target) 
        {
            if (_copiedWallProfile == null)
                return false;
            return _copiedWallProfile.ApplyProfile(model, target, IsSetProfileWithWallHeight);
        }


        /// <summary>
        /// Room counterpart of _copiedWallProfile, with the same single-slot behaviour.
        /// </summary>
        FepRoomProfile _copiedRoomProfile;
        public FepRoomProfile CopiedRoomProfile { get { return _copiedRoomProfile; } }
        public void CopyRoomProfile(IRoom room)
        {
            _copiedRoomProfile = new FepRoomProfile(room);
            OnPropertyChanged("CopiedRoomProfile");
        }
        /// <summary>
        /// Same flow as PasteWallProfile, applied to a room.
        /// </summary>
        public bool PasteRoomProfile(IFepModel model, IRoom target)
        {
            if (_copiedRoomProfile == null)
                return false;
            return _copiedRoomProfile.ApplyProfile(model, target, IsSetProfileWithWallHeight);
        }

        List<FepShapeProfile> _tableTemplates = new List<FepShapeProfile>();
        IList<FepTableProfile> _readonlyTableTemplates;

        public IList<FepTableProfile> TableTemplates
        {
            get { return _readonlyTableTemplates; }
        }

        /// <summary>
        /// Inserted in name order like the profiles.
        /// </summary>
        public FepTableProfile AddTableTemplate(ITable Table, string name)
        {
            FepTableProfile p = new FepTableProfile(Table);
            p.Name = name;
            InsertProfile(_tableTemplates, p);
            OnPropertyChanged("TableTemplates");
            return p;
        }

        /// <summary>
        /// Null gives false; the event fires only on a real removal.
        /// </summary>
        public bool RemoveTableTemplate(FepTableProfile template)
        {
            if (template == null)
                return false;
            else
            {
                bool bRes = _tableTemplates.Remove(template);
                if (bRes) OnPropertyChanged("TableTemplates");
                return bRes;
            }
        }

        /// <summary>
        /// Re-sorts the list directly and raises TableTemplates; the checks match the other rename
        /// methods.
        /// </summary>
        public bool RenameTableTemplate(FepTableProfile profile, string name)
        {
            if (string.IsNullOrEmpty(name) || profile == null || !_tableTemplates.Contains(profile))
                return false;
            if (profile.Name == name)
                return true;
            profile.Name = name;

            _tableTemplates.Sort(FepShapeProfile.NameComparer);
            OnPropertyChanged("TableTemplates");
            return true;
        }

        List<FepShapeProfile> _roomTemplates = new List<FepShapeProfile>();
        IList<FepRoomProfile> _readonlyRoomTemplates;

        public IList<FepRoomProfile> RoomTemplates
        {
            get { return _readonlyRoomTemplates; }
        }

        /// <summary>
        /// Room templates are separate from RoomProfiles, although both hold FepRoomProfile.
        /// </summary>
        public FepRoomProfile AddRoomTemplate(IRoom room, string name)
        {
            FepRoomProfile p = new FepRoomProfile(room);
            p.Name = name;
            InsertProfile(_roomTemplates, p);
            OnPropertyChanged("RoomTemplates");
            return p;
        }

        public bool RemoveRoomTemplate(FepRoomProfile template)
        {
            if (template == null)
                return false;
            else
            {
                bool bRes = _roomTemplates.Remove(template);
                if (bRes) OnPropertyChanged("RoomTemplates");
                return bRes;
            }
        }

        /// <summary>
        /// Same rules as RenameTableTemplate, applied to room templates.
        /// </summary>
        public bool RenameRoomTemplate(FepRoomProfile profile, string name)
        {
            if (string.IsNullOrEmpty(name) || profile == null || !_roomTemplates.Contains(profile))
                return false;
            if (profile.Name == name)
                return true;
            profile.Name = name;

            _roomTemplates.Sort(FepShapeProfile.NameComparer);
            OnPropertyChanged("RoomTemplates");
            return true;
        }

        List<FepShapeProfile> _elevationTemplates = new List<FepShapeProfile>();
        IList<FepElevationProfile> _readonlyElevationTemplates;

        public IList<FepElevationProfile> ElevationTemplates
        {
            get { return _readonlyElevationTemplates; }
        }

        /// <summary>
        /// Builds a profile from the elevation and inserts it by name.
        /// </summary>
        public FepElevationProfile AddElevationTemplate(IElevation ele, string name)
        {
            FepElevationProfile p = new FepElevationProfile(ele);
            p.Name = name;
            InsertProfile(_elevationTemplates, p);
            OnPropertyChanged("ElevationTemplates");
            return p;
        }

        public bool RemoveElevationTemplate(FepElevationProfile template)
        {
            if (template == null)
                return false;
            else
            {
                bool bRes = _elevationTemplates.Remove(template);
                if (bRes) OnPropertyChanged("ElevationTemplates");
                return bRes;
            }
        }

        /// <summary>
        /// Same rules as the other rename methods, applied to elevation templates.
        /// </summary>
        public bool RenameElevationTemplate(FepElevationProfile profile, string name)
        {
            if (string.IsNullOrEmpty(name) || profile == null || !_elevationTemplates.Contains(profile))
                return false;
            if (profile.Name == name)
                return true;
            profile.Name = name;

            _elevationTemplates.Sort(FepShapeProfile.NameComparer);
            OnPropertyChanged("ElevationTemplates");
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies nothing and does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #region Ipersistable implementation
        public string XmlZipBaseFolder
        {
            get;
            set;
        }
        IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
        public IXmlZipSubContents SubContents
        {
            get
            {
                return _subContents;
            }
            set
            {
                // Null is rejected before the field changes; a valid value replaces the field and
                // then notifies SubContentsChanged listeners.
                if (value == null) throw new ArgumentNullException();
                _subContents = value;
                OnSubContentsChanged();
            }
        }

        /// <summary>
        /// Subscriptions are handed to this manager, and OnSubContentsChanged raises the event
        /// through it.
        /// </summary>
        IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
        public event EventHandler SubContentsChanged
        {
            add
            {
                _SubContentsChangedMgr.AddHandler(value);
            }
            remove
            {
                _SubContentsChangedMgr.RemoveHandler(value);
            }
        }

        protected void OnSubContentsChanged()
        {
            _SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads each list under its child element name and reads the flag, which defaults to
        /// false. Items go straight into the existing backing lists, so the typed views stay valid.
        /// The lists are not sorted here and keep the stored order.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.FromChildElement<FepShapeProfile>(xmlEle, cnt, "wallProfiles", _wallProfiles);
            XmlToolkit.FromChildElement<FepShapeProfile>(xmlEle, cnt, "roomProfiles", _roomProfiles);

            _setProfileWithWallHeight = XmlToolkit.GetBoolAttribute(xmlEle, "setProfileWithWallHeight", false);

            XmlToolkit.FromChildElement<FepShapeProfile>(xmlEle, cnt, "tableTemplates", _tableTemplates);
            XmlToolkit.FromChildElement<FepShapeProfile>(xmlEle, cnt, "roomTemplates", _roomTemplates);
            XmlToolkit.FromChildElement<FepShapeProfile>(xmlEle, cnt, "elevationTemplates", _elevationTemplates);
        }

        /// <summary>
        /// Writes the same element and attribute names that FromXml reads, so the two must change
        /// together. The copied profiles are not saved.
        /// </summary>
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElement<FepShapeProfile>(xmlEle, cnt, "wallProfiles", _wallProfiles, default(bool?));
            XmlToolkit.ToChildElement<FepShapeProfile>(xmlEle, cnt, "roomProfiles", _roomProfiles, default(bool?));

            XmlToolkit.SetAttribute(xmlEle, "setProfileWithWallHeight", _setProfileWithWallHeight, false);

            XmlToolkit.ToChildElement<FepShapeProfile>(xmlEle, cnt, "tableTemplates", _tableTemplates, default(bool?));
            XmlToolkit.ToChildElement<FepShapeProfile>(xmlEle, cnt, "roomTemplates", _roomTemplates, default(bool?));
            XmlToolkit.ToChildElement<FepShapeProfile>(xmlEle, cnt, "elevationTemplates", _elevationTemplates, default(bool?));
        }
        #endregion
	}
}
