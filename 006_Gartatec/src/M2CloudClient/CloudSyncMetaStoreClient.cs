/*
 * Provides two shared IXmlZipStoreAgent instances that store a document's cloud sync meta as its
 * own entry in the zip. The one exposed as CloudSyncMetaStoreAgent takes the meta Id from the
 * target file name, which fits CloudSyncFileMgr's id-named files. The outer agent keeps an
 * existing Id or generates a GUID, so the Id does not depend on where the file is saved. During a
 * save, SaveSubContents writes the meta entry, and PostSave then stamps the meta and writes it
 * into the intermediate file.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Gartatec.Xmlable;
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudClient
{
    public static class CloudSyncMetaStoreClient
    {
        public static IXmlZipStoreAgent CloudSyncMetaStoreAgent { get { return _syncMetaAgent; } }
        public static IXmlZipStoreAgent CloudSyncMetaStoreOuterAgent { get { return _syncMetaOuterAgent; } }

        private static IXmlZipStoreAgent _syncMetaAgent = new CloudSyncMetaStoreImpl(true);
        private static IXmlZipStoreAgent _syncMetaOuterAgent = new CloudSyncMetaStoreImpl(false);

        class CloudSyncMetaStoreImpl : IXmlZipStoreAgent
        {
            public CloudSyncMetaStoreImpl(bool fileNameAsId)
            {
                _fileNameAsId = fileNameAsId;
            }

            private bool _fileNameAsId;

            #region IXmlZipStoreAgent Members

            public string FileEntry
            {
                get { return CloudSyncMetaStore.CloudSyncMetaEntry; }
            }

            public bool PreSave(IXmlZipable doc, string targetFile)
            {
                return true;
            }

            /// <summary>
            /// Falls back to the document's own sub-contents when none are passed; yields nothing
            /// when SaveSubXmlContent returns null, and one entry otherwise.
            /// </summary>
            public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
            {
                if (subContents == null)
                {
                    subContents = doc.SubContents;
                }
                XmlZipSubFileInfo info = XmlZip.SaveSubXmlContent<ICloudSyncMeta>(subContents,
                                                                                  CloudSyncMetaStore.CloudSyncMetaEntry,
                                                                                  true);
                if (info == null)
                    yield break;

                yield return info;
            }

            /// <summary>
            /// Does nothing unless both the file at the target path and the newly written
            /// intermediate file exist. The meta comes from the document, else from the target
            /// file, else is created new with revision 0. An existing meta is restamped only when
            /// the two files differ, so saving unchanged content leaves the modifier, time and
            /// IsModified as they were.
            /// </summary>
            public bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
            {
                if (!File.Exists(targetFile) || !File.Exists(intermediateFile))
                    return true;

                ICloudSyncMeta syncMete = CloudSyncMetaStore.GetCloudSyncMeta(doc.SubContents, false);
                if (syncMete == null)
                    syncMete = CloudSyncMetaStore.LoadCloudSyncMeta(targetFile);
                if (syncMete == null)
                {
                    syncMete = CloudFactory.Instance.CreateCloudSyncMeta();
                    // In file-name mode the name is taken from the file name and the Id is set
                    // below; otherwise a GUID Id is assigned here.
                    if (_fileNameAsId)
                        syncMete.Name = Path.GetFileNameWithoutExtension(targetFile);
                    else
                        syncMete.Id = Guid.NewGuid().ToString("N");
                    syncMete.Revision = 0;
                    syncMete.Creator = M2Client.Instance.M2Id;
                    syncMete.CreatedTime = DateTime.UtcNow;
                    syncMete.Modifier = M2Client.Instance.M2Id;
                    syncMete.ModifiedTime = DateTime.UtcNow;
                    syncMete.IsModified = true;
                    syncMete.IsDeleted = false;
                }
                else
                {
                    if (!XmlZip.AreDocumentSame(targetFile, intermediateFile, true))
                    {
                        syncMete.Modifier = M2Client.Instance.M2Id;
                        syncMete.ModifiedTime = DateTime.UtcNow;
                        syncMete.IsModified = true;
                        syncMete.IsDeleted = false;
                    }
                }

                // File-name mode always overrides the stored Id, so a renamed file gets a new id;
                // outer mode keeps any existing Id.
                if (_fileNameAsId)
                    syncMete.Id = Path.GetFileNameWithoutExtension(targetFile);
                else
                    if (String.IsNullOrEmpty(syncMete.Id))
                        syncMete.Id = Guid.NewGuid().ToString("N");
                
                CloudSyncMetaStore.SaveCloudSyncMeta(intermediateFile, syncMete);

                return true;
            }


            public void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
            {
                XmlZip.LoadSubXmlContent<ICloudSyncMeta>(subContents, stream, CloudSyncMetaStore.CloudSyncMetaEntry);
                CloudSyncMetaStore.GetCloudSyncMeta(subContents, true);
            }
            #endregion
        }
    }
}
