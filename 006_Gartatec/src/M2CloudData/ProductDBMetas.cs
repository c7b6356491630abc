/*
 * Wraps an IXmlZipSubContents so that it carries a cloud sync record, read and written in the
 * wrapped contents through CloudSyncMetaStore. The constructors and CopyFrom call Init to create a
 * default record when none reads back, and CopyFrom then raises PropertyChanged for CloudSyncMeta.
 */
using System.ComponentModel;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
	class ProductDBMetas : XmlZipSubContentsWrapper, IProductDBMetas, ICloudSyncMetas, IXmlZipSubContents, INotifyPropertyChanged
	{
		public ProductDBMetas()
			: base(XmlableFactory.CreateXmlZipSubContents())
		{
			Init();
		}

		public ProductDBMetas(IXmlZipSubContents contents)
			: base(contents)
		{
			Init();
		}

		private void Init()
		{
			if (CloudSyncMeta == null)
				CloudSyncMeta = CloudFactory.Instance.CreateCloudSyncMeta();
		}

		public ICloudSyncMeta CloudSyncMeta
		{
			get { return CloudSyncMetaStore.GetCloudSyncMeta(this, true); }
			private set { CloudSyncMetaStore.SetCloudSyncMeta(this, value); }
		}

		public override void CopyFrom(IXmlZipSubContents rhs)
		{
			base.CopyFrom(rhs);
			// Runs after the copy so that the copied contents also get a record.
			Init();
			// Fire events.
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
