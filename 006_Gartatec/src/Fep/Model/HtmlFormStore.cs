/*
 * Static entry point for loading and saving HTML form documents as zip files and for reaching the
 * form info sub-entry inside them. A single store agent, registered in the agent list by the
 * static constructor, handles the HtmlFormInfo.xml entry during XmlZip save and load.
 * GetHtmlFormInfo and SetHtmlFormInfo read and replace that entry in a document's sub-contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gartatec.Log;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	public static class HtmlFormStore
	{
		#region Content Sub-entry
		private static readonly string _htmlFormInfoEntry = "HtmlFormInfo.xml";
		private static IXmlZipStoreAgent _htmlFormInfoAgent = new HtmlFormInfoStoreAgent();

		public static string HtmlFormInfoEntry
		{
			get { return _htmlFormInfoEntry; }
		}
		#endregion

		#region Store Agent List
		private static List<IXmlZipStoreAgent> _lstAgent = new List<IXmlZipStoreAgent>();
		public static IList<IXmlZipStoreAgent> Agents
		{
			get { return _lstAgent; }
		}
		/// <summary>
		/// Static field initializers run before this body, so the agent added here is already
		/// constructed.
		/// </summary>
		static HtmlFormStore()
		{
			// initialize agent
			_lstAgent.Add(_htmlFormInfoAgent);
		}
		#endregion

		#region Sub Content

		public static IHtmlFormInfo GetHtmlFormInfo(IXmlZipSubContents subContents, bool forceCreate)
		{
			// With forceCreate, an absent entry is created empty and stored through
			// SetHtmlFormInfo before it is returned.
			IHtmlFormInfo info = XmlZip.GetSubContent<IHtmlFormInfo>(subContents, _htmlFormInfoEntry);
			if (info == null && forceCreate)
			{
				info = new HtmlFormInfo();
				SetHtmlFormInfo(subContents, info);
			}
			return info;
		}

		public static void SetHtmlFormInfo(IXmlZipSubContents subContents, IHtmlFormInfo info)
		{
			XmlZip.SetSubContent<IHtmlFormInfo>(subContents, _htmlFormInfoEntry, info);
		}

		private class HtmlFormInfoStoreAgent : IXmlZipStoreAgent
		{
			#region IXmlZipStoreAgent Members
			public string FileEntry
			{
				get { return _htmlFormInfoEntry; }
			}
			public bool PreSave(IXmlZipable doc, string targetFile)
			{ return true; }

			public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
			{
				// A null argument falls back to the document's own sub-contents; nothing is
				// yielded when XmlZip returns no file for the entry.
				if (subContents == null)
					subContents = doc.SubContents;
				XmlZipSubFileInfo subFile = XmlZip.SaveSubXmlContent<IHtmlFormInfo>(subContents, _htmlFormInfoEntry, true);
				if (subFile == null)
					yield break;
				yield return subFile;
			}

			public bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
			{ return true; }
			public void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
			{
				XmlZip.LoadSubXmlContent<IHtmlFormInfo>(subContents, stream, _htmlFormInfoEntry);
			}
			#endregion
		}
		#endregion

		#region Open/Save map

		public static void Load(IHtmlForm doc, string zipFile, string unzipFolder)
		{
			// A null document or an empty zip path returns silently; an empty unzipFolder leaves
			// the document's current base folder in place.
			if (doc == null || String.IsNullOrEmpty(zipFile))
				return;

			if (!String.IsNullOrEmpty(unzipFolder))
				doc.XmlZipBaseFolder = unzipFolder;

			XmlZip.Load(doc, zipFile, _lstAgent);
		}

		public static bool Save(IHtmlForm doc, string zipFile)
		{
			XmlZip.Save(doc, zipFile, _lstAgent);
			return true;
		}
		#endregion
	}
}
