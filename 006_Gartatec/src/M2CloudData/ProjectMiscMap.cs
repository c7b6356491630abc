/*
 * Per-project record of tags, folder, deleted flag and modification time, with change notification
 * and storage as XML attributes. The property setters raise PropertyChanged only when the value
 * actually changes. FromXml writes the fields directly and raises nothing.
 */
using System;
using System.Collections.Generic;
using Gartatec.Xmlable;
using System.Xml;
using System.ComponentModel;

namespace Gartatec.M2CloudData
{
	[Xmlable("ProjectMiscMap")]
	public class ProjectMiscMap : INotifyPropertyChanged, IProjectMiscMap, IXmlable
	{
		private string _projectId;
		public string ProjectId
		{
			get { return _projectId; }
			set
			{
				if (_projectId == value)
					return;
				_projectId = value;
				OnPropertyChanged("ProjectId");
			}
		}

		/// <summary>
		/// Separator used to join the tags into one attribute. A tag that contains it is split into
		/// pieces on reload.
		/// </summary>
		private readonly string _textSeprate = "|*|";
		private List<string> _tags = new List<string>();
		public IEnumerable<string> Tags{
			get { return _tags; }
		}
		/// <summary>
		/// Change is checked by reference: assigning the same list object does nothing, and adding
		/// to or removing from the list raises no event. Tags and TagList expose the same list.
		/// </summary>
		public List<string> TagList
		{
			get { return _tags; }
			set
			{
				if (object.ReferenceEquals(_tags, value))
					return;
				_tags = value;
				OnPropertyChanged("TagList");
			}
		}

		private string _folder;
		public string Folder
		{
			get { return _folder; }
			set
			{
				if (_folder == value)
					return;
				_folder = value;
				OnPropertyChanged("Folder");
			}
		}

		private bool _isDeleted;
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set
			{
				if (_isDeleted == value)
					return;
				_isDeleted = value;
				OnPropertyChanged("IsDeleted");
			}
		}

		private DateTime _modifiedTime;
		public DateTime ModifiedTime
		{
			get { return _modifiedTime; }
			set
			{
				if (_modifiedTime == value)
					return;
				_modifiedTime = value;
				OnPropertyChanged("ModifiedTime");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}

		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_projectId = XmlToolkit.GetAttribute(xmlEle, "pid");
			_isDeleted = XmlToolkit.GetBoolAttribute(xmlEle, "isDeleted", false);
			// The current value is passed as the fallback.
			_modifiedTime = XmlToolkit.GetDateTimeAttribute(xmlEle, "modifiedTime", _modifiedTime);
			_folder = XmlToolkit.GetAttribute(xmlEle, "folder");
			// A missing or empty tags attribute leaves the current list as it is. Otherwise the
			// list is replaced with empty pieces dropped, so "a|*||*|b" gives a and b.
			string tags = XmlToolkit.GetAttribute(xmlEle, "tags");
			if (!string.IsNullOrEmpty(tags))
				_tags = new List<string>(tags.Split(new string[] { _textSeprate }, StringSplitOptions.RemoveEmptyEntries));
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "pid", _projectId);
			XmlToolkit.SetAttribute(xmlEle, "isDeleted", _isDeleted, false);
			XmlToolkit.SetAttribute(xmlEle, "modifiedTime", _modifiedTime);
			XmlToolkit.SetAttribute(xmlEle, "folder", _folder);
			XmlToolkit.SetAttribute(xmlEle, "tags", string.Join(_textSeprate, _tags));
		}

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so the clone shares the same tag list and the
		/// same PropertyChanged subscribers.
		/// </summary>
		public ProjectMiscMap Clone()
		{
			return (ProjectMiscMap)this.MemberwiseClone();
		}
	}
}
