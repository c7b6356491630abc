/*
 * Holds every project record plus the time of the last sync, stored as XML. TagMaps and FolderMaps
 * are deferred filters that skip deleted records and reflect the list as it is when they are
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.M2CloudData
{
	[Xmlable("ProjectMiscMaps", IsUnique = true)]
	public class ProjectMiscMaps : IXmlable
	{
		private List<ProjectMiscMap> _items = new List<ProjectMiscMap>();
		private DateTime? _lastSyncTime;

		public IEnumerable<ProjectMiscMap> TagMaps
		{
			get { return _items.Where(i => !i.IsDeleted && i.TagList != null && i.TagList.Count > 0); }
		}

		public IEnumerable<ProjectMiscMap> FolderMaps
		{
			get { return _items.Where(i => !i.IsDeleted && !string.IsNullOrEmpty(i.Folder)); }
		}

		public List<ProjectMiscMap> Items
		{
			get { return _items; }
		}

		public DateTime? LastSyncTime
		{
			get { return _lastSyncTime; }
			set { _lastSyncTime = value; }
		}

		/// <summary>
		/// Null for an empty list, otherwise the latest ModifiedTime of any record, deleted ones
		/// included.
		/// </summary>
		public DateTime? LastModifiedTime
		{
			get
			{
				if (_items.Count == 0)
					return null;
				return _items.Max(i => i.ModifiedTime);
			}
		}

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_lastSyncTime = XmlToolkit.GetAttributeAsDateTime(xmlEle, "lastSyncedTime");
			XmlToolkit.FromChildElement(xmlEle, cnt, "maps", _items);
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// No attribute is written when no sync time is set.
			if (_lastSyncTime.HasValue)
				XmlToolkit.SetAttribute(xmlEle, "lastSyncedTime", _lastSyncTime.Value);
			XmlToolkit.ToChildElement(xmlEle, cnt, "maps", _items);
		}
	}
}
