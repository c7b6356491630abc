using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
    /// <summary>
    /// The cloud sync meta of a zipped document: in its sub-contents, or read from and written to
    /// its file, under one fixed entry.
    /// </summary>
    public static class CloudSyncMetaStore
    {
        static readonly string _cloudSyncMetaEntry = "CloudExtensions\\CloudSyncMeta.xml";

        public static string CloudSyncMetaEntry
        {
            get { return _cloudSyncMetaEntry; }
        }

        /// <summary>
        /// Without forceCreate the result may be null. With it, a new meta is created and stored
        /// in subContents before returning.
        /// </summary>
        public static ICloudSyncMeta GetCloudSyncMeta(IXmlZipSubContents subContents, bool forceCreate)
        {
            ICloudSyncMeta meta = XmlZip.GetSubContent<ICloudSyncMeta>(subContents, CloudSyncMetaEntry);
            if (meta == null && forceCreate)
            {
                meta = CloudFactory.Instance.CreateCloudSyncMeta();
                SetCloudSyncMeta(subContents, meta);
            }
            return meta;
        }

        public static void SetCloudSyncMeta(IXmlZipSubContents subContents, ICloudSyncMeta meta)
        {
            XmlZip.SetSubContent<ICloudSyncMeta>(subContents, CloudSyncMetaEntry, meta);
        }

        /// <summary>
        /// Null when the file or its meta entry is missing.
        /// </summary>
        public static ICloudSyncMeta LoadCloudSyncMeta(string file)
        {
            return XmlZip.LoadSubContentObject(file, CloudSyncMetaEntry) as ICloudSyncMeta;
        }

        public static bool SaveCloudSyncMeta(string file, ICloudSyncMeta meta)
        {
            return XmlZip.UpdateSubContentObject(file, CloudSyncMetaEntry, meta, true);
        }
    }
}
