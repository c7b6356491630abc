/*
 * Wraps an IXmlZipSubContents so that it carries an HTML form info record and a cloud sync record,
 * both read from and written to the wrapped contents through store helpers instead of fields. Both
 * constructors and CopyFrom run Init, which creates a default for either record that reads back
 * null. CopyFrom then raises PropertyChanged for both names so that listeners re-read them.
 */
using System.ComponentModel;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
	class HtmlFormMetas : XmlZipSubContentsWrapper, IHtmlFormMetas, ICloudSyncMetas, IXmlZipSubContents, INotifyPropertyChanged
	{
		public HtmlFormMetas()
			: base(XmlableFactory.CreateXmlZipSubContents())
		{
			Init();
		}

		public HtmlFormMetas(IXmlZipSubContents contents)
			: base(contents)
		{
			Init();
		}

		private void Init()
		{
			if (HtmlFormInfo == null)
				HtmlFormInfo = new Fep.Model.HtmlFormInfo();
			if (CloudSyncMeta == null)
				CloudSyncMeta = CloudFactory.Instance.CreateCloudSyncMeta();
		}

		/// <summary>
		/// Meta data for HtmlForm.
		/// </summary>
		public Fep.Model.IHtmlFormInfo HtmlFormInfo
		{
			get { return Fep.Model.HtmlFormStore.GetHtmlFormInfo(this, true); }
			private set { Fep.Model.HtmlFormStore.SetHtmlFormInfo(this, value); }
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
			// Runs after base.CopyFrom so Init checks the copied contents, not the earlier ones.
			Init();

			// Fire events.
			OnPropertyChanged("HtmlFormInfo");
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
