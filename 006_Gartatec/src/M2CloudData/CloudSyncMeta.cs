/*
 * Holds the sync state of one cloud file as plain fields behind change-notifying properties, and
 * reads or writes those fields as attributes of one XML element. Every settable property goes
 * through Set, which assigns the value and raises PropertyChanged only when the value differs.
 * FromXml writes the fields directly and so raises no events. ToXml writes every field back,
 * writing syncedTime only when it has a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
    /// <summary>
    /// Sync state of one file kept in the cloud: who made and changed it and when, its revision
    /// (0 until first uploaded) and the flags the sync works through.
    /// </summary>
    [Xmlable("cloudSyncMeta", IsUnique = true)]
    public class CloudSyncMeta : ICloudSyncMeta
    {
        /// <summary>
        /// Listeners get the property name passed to Set, one event per actual change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        private void Set<T>(ref T field, T value, string propName)
        {
            // Uses the type's default equality, so strings compare by text and DateTime by value.
            // Setting Revision from 3 to 3 raises nothing; setting it from 3 to 4 raises one
            // Revision event.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propName);
        }

        private string _id;
        private string _name;
        private string _tags;
        /// <summary>
        /// Zero means not yet uploaded; IsInCloud reads this field.
        /// </summary>
        private int _revision;
        private string _owner;
        private bool _isReadOnly;
        private string _creator;
        private DateTime _createdTime;
        private string _modifier;
        private DateTime _modifiedTime;
        private bool _isModified;
        /// <summary>
        /// Null when no sync time is held; ToXml then writes no syncedTime attribute.
        /// </summary>
        private DateTime? _syncedTime;
        private string _conflictedCloudId;
        private string _conflictedLocalId;
        private int _conflictedIndex;
        private long _fileLength;
        private bool _isArchived;
        private bool _isDeleted;
        private bool _needUpdate;

        public string Id { get { return _id; } set { Set(ref _id, value, "Id"); } }
        public string Name { get { return _name; } set { Set(ref _name, value, "Name"); } }
        public string Tags { get { return _tags; } set { Set(ref _tags, value, "Tags"); } }
        /// <summary>
        /// Changing Revision raises only a Revision event, so listeners of IsInCloud must watch
        /// Revision, since crossing zero changes IsInCloud without an event of its own.
        /// </summary>
        public int Revision { get { return _revision; } set { Set(ref _revision, value, "Revision"); } }
        /// <summary>
        /// A file is in the cloud once it has been uploaded, which gives it a revision.
        /// </summary>
        public bool IsInCloud { get { return _revision > 0; } }
        public string Owner { get { return _owner; } set { Set(ref _owner, value, "Owner"); } }
        /// <summary>
        /// Read-only mirror of the IsReadOnly field; it changes with IsReadOnly and raises no event
        /// of its own.
        /// </summary>
        [Obsolete("Replaced by IsReadOnly")]
        public bool IsWriteExclusive { get { return _isReadOnly; } }
        public bool IsReadOnly { get { return _isReadOnly; } set { Set(ref _isReadOnly, value, "IsReadOnly"); } }
        public string Creator { get { return _creator; } set { Set(ref _creator, value, "Creator"); } }
        public DateTime CreatedTime { get { return _createdTime; } set { Set(ref _createdTime, value, "CreatedTime"); } }
        public string Modifier { get { return _modifier; } set { Set(ref _modifier, value, "Modifier"); } }
        public DateTime ModifiedTime { get { return _modifiedTime; } set { Set(ref _modifiedTime, value, "ModifiedTime"); } }
        public bool IsModified { get { return _isModified; } set { Set(ref _isModified, value, "IsModified"); } }
        public DateTime? SyncedTime { get { return _syncedTime; } set { Set(ref _syncedTime, value, "SyncedTime"); } }
        public string ConflictedCloudId { get { return _conflictedCloudId; } set { Set(ref _conflictedCloudId, value, "ConflictedCloudId"); } }
        /// <summary>
        /// The event name matches the property name, while the XML attribute is spelled
        /// conflictedLocalId.
        /// </summary>
        public string ConfilctedLocalId { get { return _conflictedLocalId; } set { Set(ref _conflictedLocalId, value, "ConfilctedLocalId"); } }
        public int ConflictedIndex { get { return _conflictedIndex; } set { Set(ref _conflictedIndex, value, "ConflictedIndex"); } }
        public long FileLength { get { return _fileLength; } set { Set(ref _fileLength, value, "FileLength"); } }
        public bool IsArchived { get { return _isArchived; } set { Set(ref _isArchived, value, "IsArchived"); } }
        public bool IsDeleted { get { return _isDeleted; } set { Set(ref _isDeleted, value, "IsDeleted"); } }
        public bool NeedUpdate { get { return _needUpdate; } set { Set(ref _needUpdate, value, "NeedUpdate"); } }

        /// <summary>
        /// Reads the fields directly, so loading raises no events.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Every field is overwritten, so an instance reused for loading keeps nothing from
            // before.
            _id = XmlToolkit.GetAttribute(xmlEle, "id");
            _name = XmlToolkit.GetAttribute(xmlEle, "name");
            _tags = XmlToolkit.GetAttribute(xmlEle, "tags");
            // A missing revision reads as 0, so the file counts as not in the cloud.
            _revision = XmlToolkit.GetInt32Attribute(xmlEle, "revision", 0);
            _owner = XmlToolkit.GetAttribute(xmlEle, "owner");
            _isReadOnly = XmlToolkit.GetBoolAttribute(xmlEle, "isReadOnly", false);
            _creator = XmlToolkit.GetAttribute(xmlEle, "creator");
            // Missing times fall back to DateTime.MinValue rather than to null.
            _createdTime = XmlToolkit.GetDateTimeAttribute(xmlEle, "createdTime", DateTime.MinValue);
            _modifier = XmlToolkit.GetAttribute(xmlEle, "modifier");
            _modifiedTime = XmlToolkit.GetDateTimeAttribute(xmlEle, "modifiedTime", DateTime.MinValue);
            _isModified = XmlToolkit.GetBoolAttribute(xmlEle, "isModified", false);
            // syncedTime alone is read as nullable, matching ToXml, which writes it only when it
            // is set.
            _syncedTime = XmlToolkit.GetAttributeAsDateTime(xmlEle, "syncedTime");
            _conflictedCloudId = XmlToolkit.GetAttribute(xmlEle, "conflictedCloudId");
            _conflictedLocalId = XmlToolkit.GetAttribute(xmlEle, "conflictedLocalId");
            _conflictedIndex = XmlToolkit.GetInt32Attribute(xmlEle, "conflictedIndex", 0);
            _fileLength = XmlToolkit.GetInt64Attribute(xmlEle, "fileLength", 0);
            _isArchived = XmlToolkit.GetBoolAttribute(xmlEle, "isArchived", false);
            _isDeleted = XmlToolkit.GetBoolAttribute(xmlEle, "isDeleted", false);
            _needUpdate = XmlToolkit.GetBoolAttribute(xmlEle, "needUpdate", false);
        }

        /// <summary>
        /// Writes every field as an attribute of xmlEle. The defaults passed with the numbers and
        /// flags are the same values FromXml falls back to.
        /// </summary>
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "id", _id);
            XmlToolkit.SetAttribute(xmlEle, "name", _name);
            XmlToolkit.SetAttribute(xmlEle, "tags", _tags);
            XmlToolkit.SetAttribute(xmlEle, "revision", _revision, 0);
            XmlToolkit.SetAttribute(xmlEle, "owner", _owner);
            XmlToolkit.SetAttribute(xmlEle, "isReadOnly", _isReadOnly, false);
            XmlToolkit.SetAttribute(xmlEle, "creator", _creator);
            XmlToolkit.SetAttribute(xmlEle, "createdTime", _createdTime);
            XmlToolkit.SetAttribute(xmlEle, "modifier", _modifier);
            XmlToolkit.SetAttribute(xmlEle, "modifiedTime", _modifiedTime);
            XmlToolkit.SetAttribute(xmlEle, "isModified", _isModified, false);
            // A null sync time is left out; FromXml reads the attribute back through the nullable
            // reader.
            if (_syncedTime.HasValue)
                XmlToolkit.SetAttribute(xmlEle, "syncedTime", _syncedTime.Value);
            XmlToolkit.SetAttribute(xmlEle, "conflictedCloudId", _conflictedCloudId);
            XmlToolkit.SetAttribute(xmlEle, "conflictedLocalId", _conflictedLocalId);
            XmlToolkit.SetAttribute(xmlEle, "conflictedIndex", _conflictedIndex, 0);
            // fileLength is written without a default, while FromXml falls back to 0 when the
            // attribute is missing.
            XmlToolkit.SetAttribute(xmlEle, "fileLength", _fileLength);
            XmlToolkit.SetAttribute(xmlEle, "isArchived", _isArchived, false);
            XmlToolkit.SetAttribute(xmlEle, "isDeleted", _isDeleted, false);
            XmlToolkit.SetAttribute(xmlEle, "needUpdate", _needUpdate, false);
        }
    }
}
