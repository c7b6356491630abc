/*
 * Wraps an IXmlZipSubContents so that it carries project info and a cloud sync record, each stored
 * in the wrapped contents through a store helper. Init, run by both constructors and by CopyFrom,
 * creates a default for whichever record reads back null. CopyFrom then raises PropertyChanged for
 * both names.
 */
using System.ComponentModel;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
	class ProjectMetas : XmlZipSubContentsWrapper, IProjectMetas, ICloudSyncMetas, IXmlZipSubContents, INotifyPropertyChanged
	{
		public ProjectMetas()
			: base(XmlableFactory.CreateXmlZipSubContents())
		{
			Init();
		}

		public ProjectMetas(IXmlZipSubContents contents)
			: base(contents)
		{
			Init();
		}

		private void Init()
		{
			if (ProjectInfo == null)
				ProjectInfo = Fep.Model.Shape.Factory.CreateProjectInfo();
			if (CloudSyncMeta == null)
				CloudSyncMeta = CloudFactory.Instance.CreateCloudSyncMeta();
		}

		/// <summary>
		/// Meta data for project.
		/// </summary>
		public Fep.Model.IProjectInfo ProjectInfo
		{
			get { return Fep.Model.ModelStore.GetProjectInfo(this, true); }
			private set { Fep.Model.ModelStore.SetProjectInfo(this, value); }
		}

		/// <summary>
		/// Meta data for cloud sync.
		/// </summary>
		public ICloudSyncMeta CloudSyncMeta
		{
			get { return CloudSyncMetaStore.GetCloudSyncMeta(this, true); }
			private set { CloudSyncMetaStore.SetCloudSyncMeta(this, value); }
		}

		public override void CopyFrom(IXmlZipSubContents rhs)
		{
			base.CopyFrom(rhs);
			// Must follow base.CopyFrom so Init checks the copied contents, not the earlier ones.
			Init();

			// Fire events.
			OnPropertyChanged("ProjectInfo");
			OnPropertyChanged("CloudSyncMeta");
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}
	}
}
