/*
 * Saves and loads a model as a zip archive through XmlZip, using one shared static list of store
 * agents, each of which handles one extra entry in the archive. The project-info agent is added
 * once when the type loads, and Save and Load put it back if it has been removed. Metadata agents,
 * one per trimmed id compared case-insensitively, are added and removed at run time. Helper
 * methods read or write the project-info entry and the metadata string entries, either in an
 * in-memory sub-content set or directly in a model file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gartatec.Xmlable;


namespace Gartatec.Fep.Model
{
    /// <summary>
    /// IModel的存取管理
    /// </summary>
    public static class ModelStore
    {
        /// <summary>
        /// A single shared instance. Save and Load check by reference that this exact object is
        /// still in the list.
        /// </summary>
        static IXmlZipStoreAgent _prjInfoAgent = new ProjectInfoStoreAgentImpl();
        /// <summary>
        /// Static and shared by every caller. Agents hands out this same list, so outside code can
        /// change what Save and Load use.
        /// </summary>
        static List<IXmlZipStoreAgent> _lstAgent = new List<IXmlZipStoreAgent>();

        static ModelStore()
        {
            _lstAgent.Add(_prjInfoAgent);
        }

        /// <summary>
        /// A null or blank id gives false. An id that is already registered, ignoring case and
        /// surrounding spaces, gives true without adding a second agent. Example: with "Layout"
        /// registered, " layout " is found and nothing is added.
        /// </summary>
        public static bool AddMetadataStoreAgent(string id)
        {
            if (id != null)
                id = id.Trim();

            if (String.IsNullOrEmpty(id))
                return false;

            int index = FindMetadataStoreAgent(id);
            if (index >= 0)
                return true;

            _lstAgent.Add(new MetadataStoreAgentImpl(id));
            return true;
        }

        public static void ClearMetadataStoreAgents()
        {
            // Walks backwards so that RemoveAt does not shift items not yet visited. Only metadata
            // agents are removed; the project-info agent stays.
            for (int i = _lstAgent.Count - 1; i >= 0; --i)
            {
                if (_lstAgent[i] is MetadataStoreAgentImpl)
                    _lstAgent.RemoveAt(i);
            }
        }

        /// <summary>
        /// Matches the id the same trimmed, case-insensitive way as AddMetadataStoreAgent, and
        /// returns false when no such agent exists.
        /// </summary>
        public static bool RemoveMetadataStoreAgent(string id)
        {
            int index = FindMetadataStoreAgent(id);
            if (index < 0)
                return false;

            _lstAgent.RemoveAt(index);
            return true;
        }

        static private int FindMetadataStoreAgent(string id)
        {
            if (id != null)
                id = id.Trim();

            if (String.IsNullOrEmpty(id))
                return -1;


            // Skips every agent that is not a metadata agent and returns the first matching index,
            // or -1.
            for (int i = 0; i < _lstAgent.Count; ++i)
            {
                IXmlZipStoreAgent agent = _lstAgent[i];
                MetadataStoreAgentImpl a = agent as MetadataStoreAgentImpl;
                if (a == null)
                    continue;
                if (String.Compare(a.Id, id, true) == 0)
                    return i;
            }

            return -1;
        }

        public static IList<IXmlZipStoreAgent> Agents
        {
            get
            {
                return _lstAgent;
            }
        }

        public static IXmlZipStoreAgent ProjectInfoStoreAgent
        {
            get
            {
                return _prjInfoAgent;
            }
        }

        public static bool Save(IModel doc, string target, string backup = null, CompressionRank cr = CompressionRank.Default)
        {
            // If the project-info agent was taken out, it is appended to the end of the list, so
            // every save and load handles the project-info entry.
            if (!Agents.Contains(ProjectInfoStoreAgent))
                Agents.Add(ProjectInfoStoreAgent);

            return XmlZip.Save(doc, target, Agents, backup, cr);
        }

        public static void Load(IModel doc, string zipFile)
        {
            if (!Agents.Contains(ProjectInfoStoreAgent))
                Agents.Add(ProjectInfoStoreAgent);

            XmlZip.Load(doc, zipFile, Agents, null);
        }

        public static void Load(IModel doc, Stream zipStream)
        {
            if (!Agents.Contains(ProjectInfoStoreAgent))
                Agents.Add(ProjectInfoStoreAgent);

            XmlZip.Load(doc, zipStream, string.Empty, Agents, null);
        }

        /// <summary>
        /// ProjectInfo's API
        /// </summary>
        static readonly string _projectInfoEntry = "ProjectExtensions\\ProjectInfo.xml";

        public static string ProjectInfoEntry
        {
            get
            {
                return _projectInfoEntry;
            }
        }

        /// <summary>
        /// With forceCreate, a missing project info is created by Shape.Factory and stored back, so
        /// later lookups in the same sub-contents find it. Without forceCreate, null can be
        /// returned.
        /// </summary>
        public static IProjectInfo GetProjectInfo(IXmlZipSubContents subContents, bool forceCreate)
        {
            IProjectInfo info = XmlZip.GetSubContent<IProjectInfo>(subContents, ProjectInfoEntry);
            if (info == null && forceCreate)
            {
                info = Shape.Factory.CreateProjectInfo();
                SetProjectInfo(subContents, info);
            }

            return info;
        }

        public static void SetProjectInfo(IXmlZipSubContents subContents, IProjectInfo info)
        {
            XmlZip.SetSubContent<IProjectInfo>(subContents, ProjectInfoEntry, info);
        }

        /// <summary>
        /// Never returns null. When the file has no project info, a new one is returned but not
        /// written to the file.
        /// </summary>
        public static IProjectInfo LoadProjectInfo(string modelFile)
        {
            IProjectInfo info = XmlZip.LoadSubContentObject(modelFile, ProjectInfoEntry) as IProjectInfo;

            if (info == null)
                info = Shape.Factory.CreateProjectInfo();

            return info;
        }

        public static bool SaveProjectInfo(string modelFile, IProjectInfo info)
        {
            return XmlZip.UpdateSubContentObject(modelFile, ProjectInfoEntry, info, true);
        }

        /// <summary>
        /// ProjectMetadatas's API
        /// </summary>
        static readonly string _metadataEntryPrefix = @"ProjectMetaDatas\";

        public static string GetMetadata(IXmlZipSubContents subContents, string id)
        {
            string info = XmlZip.GetSubContent<string>(subContents, GetMetadataEntry(id));
            return info;
        }

        /// <summary>
        /// Builds the archive entry name: id "abc" gives ProjectMetaDatas\abc.xml. The id is used
        /// exactly as given, untrimmed, whereas the agents trim theirs.
        /// </summary>
        public static string GetMetadataEntry(string id)
        {
            return _metadataEntryPrefix + id + ".xml";
        }

        public static void SetMetadata(IXmlZipSubContents subContents, string id, string data)
        {
            XmlZip.SetSubContent<string>(subContents, GetMetadataEntry(id), data);
        }

        public static string LoadMetadata(string modelFile, string id)
        {
            string data = XmlZip.LoadSubContentString(modelFile, GetMetadataEntry(id));
            return data;
        }

        public static bool SaveMetadata(string modelFile, string id, string data)
        {
            return XmlZip.UpdateSubContentString(modelFile, GetMetadataEntry(id), data, true);
        }


        /// <summary>
        /// Handles the project-info entry. PreSave and PostSave always report success.
        /// </summary>
        private class ProjectInfoStoreAgentImpl : IXmlZipStoreAgent
        {
            public string FileEntry
            {
                get
                {
                    return ModelStore.ProjectInfoEntry;
                }
            }

            public bool PreSave(IXmlZipable doc, string targetFile)
            {
                return true;
            }

            /// <summary>
            /// This is an iterator, so the fallback to the document's own SubContents and the save
            /// call run only when the caller enumerates the result. It yields nothing when XmlZip
            /// returns no info, and one item otherwise.
            /// </summary>
            public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
            {
                if (subContents == null)
                    subContents = doc.SubContents;

                XmlZipSubFileInfo info = XmlZip.SaveSubXmlContent<IProjectInfo>(subContents, ModelStore.ProjectInfoEntry, true);
                if (info == null)
                    yield break;
                yield return info;
            }

            public bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
            {
                return true;
            }

            public void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
            {
                XmlZip.LoadSubXmlContent<IProjectInfo>(subContents, stream, ModelStore.ProjectInfoEntry);
            }
        }

        /// <summary>
        /// Handles one metadata string entry named from its id. Saving and loading follow the same
        /// steps as the project-info agent, but with string content.
        /// </summary>
        private class MetadataStoreAgentImpl : IXmlZipStoreAgent
        {
            /// <summary>
            /// Trims the id, so a null id throws here. AddMetadataStoreAgent filters out null and
            /// blank ids before constructing one.
            /// </summary>
            public MetadataStoreAgentImpl(string id)
            {
                _metaId = id.Trim();
            }

            private string _metaId;
            public string Id
            {
                get
                {
                    return _metaId;
                }
            }

            /// <summary>
            /// Recomputed from the trimmed id on every access.
            /// </summary>
            private string MetadataEntry
            {
                get
                {
                    return ModelStore.GetMetadataEntry(_metaId);
                }
            }

            public string FileEntry
            {
                get
                {
                    return MetadataEntry;
                }
            }
            public bool PreSave(IXmlZipable doc, string targetFile)
            {
                return true;
            }

            public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
            {
                if (subContents == null)
                    subContents = doc.SubContents;

                XmlZipSubFileInfo info = XmlZip.SaveSubStringContent(subContents, MetadataEntry, true);
                if (info == null)
                    yield break;
                yield return info;
            }

            public bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
            {
                return true;
            }

            public void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
            {
                XmlZip.LoadSubStringContent(subContents, stream, MetadataEntry);
            }
        }
    }
}
