/*
 * Saves and loads models through XmlZip with the model store's usual agents plus the outer
 * sync-meta agent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;

namespace Gartatec.M2CloudClient
{
    public static class ModelCloudStore
    {
        private static IList<IXmlZipStoreAgent> Agents
        {
            get
            {
                // The file-name-as-id agent is removed, so a model saved under any file name keeps
                // the Id in its meta, or gets a GUID, instead of taking its file name.
                List<IXmlZipStoreAgent> agents = new List<IXmlZipStoreAgent>(ModelStore.Agents);
                if (!agents.Contains(CloudSyncMetaStoreClient.CloudSyncMetaStoreOuterAgent))
                    agents.Add(CloudSyncMetaStoreClient.CloudSyncMetaStoreOuterAgent);

                agents.Remove(CloudSyncMetaStoreClient.CloudSyncMetaStoreAgent);

                return agents;
            }
        }

        public static bool Save(IModel doc, string target,
                                string backup = null, 
                                CompressionRank cr = CompressionRank.Default)
        {
            return XmlZip.Save(doc, target, Agents, backup, cr);
        }

        public static void Load(IModel doc, string zipFile)
        {
            XmlZip.Load(doc, zipFile, Agents);
        }

        public static void Load(IModel doc, System.IO.Stream zipStream)
        {
            XmlZip.Load(doc, zipStream, String.Empty, Agents);
        }

    }
}
