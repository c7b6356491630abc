/*
 * Singleton store agent that adds an "ApplicationInfo.xml" entry describing the running client to
 * a package being saved. SaveSubContents builds an <Application> element and writes onto it the
 * current M2Client.Instance's identity fields. It also writes process details (command line,
 * working directory, a 64-bit flag and the current time) and the version of the assembly holding
 * Gartatec.Fep.Model.IModel. The document is serialised to a stream and yielded as one sub-file
 * entry. PreSave and PostSave always return true, and LoadSubContents ignores the stored entry.
 */
using System.IO;
using System.Xml;

using System.Collections.Generic;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudClient
{
	public class M2ClientInfoStoreAgent : IXmlZipStoreAgent
	{
		#region static IXmlZipStoreAgent Instance
		/// <summary>
		/// Created once when the type initialises. The private constructor below makes this the
		/// only instance.
		/// </summary>
		static IXmlZipStoreAgent _clientInfoAgent = new M2ClientInfoStoreAgent();

		public static IXmlZipStoreAgent Instance
		{
			get { return _clientInfoAgent; }
		}

		#endregion // static IXmlZipStoreAgent Instance

		M2ClientInfoStoreAgent() { }

		string _coreVersion;

		#region string FileEntry { get }
		public string FileEntry
		{
			get { return "ApplicationInfo.xml"; }
		}
		#endregion // string FileEntry { get }
		#region bool PreSave(IXmlZipable doc, string targetFile)
		public bool PreSave(IXmlZipable doc, string targetFile)
		{
			return true;
		}
		#endregion // bool PreSave(IXmlZipable doc, string targetFile)
		#region IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)

		/// <summary>
		/// The assembly version is looked up on first use and cached in _coreVersion for later
		/// saves.
		/// </summary>
		private string CoreVersion
		{
			get
			{
				if (string.IsNullOrEmpty(_coreVersion))
					_coreVersion = typeof(Gartatec.Fep.Model.IModel).Assembly.GetName().Version.ToString();
				return _coreVersion;
			}
		}

		/// <summary>
		/// This is an iterator, so the body runs only when the result is enumerated. With no client
		/// instance it yields nothing, and no ApplicationInfo entry is added.
		/// </summary>
		public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
		{
			IM2Client i = M2Client.Instance;
			if (i == null)
				yield break;

			XmlDocument xmlDoc = new XmlDocument();
			XmlElement root = xmlDoc.CreateElement("Application");
			xmlDoc.AppendChild(root);

			XmlToolkit.SetAttribute(root, "ApplicationType", i.ApplicationType.ToString());
			XmlToolkit.SetAttribute(root, "ApplicationId", i.ApplicationId);
			XmlToolkit.SetAttribute(root, "DeviceId", i.DeviceId);
			XmlToolkit.SetAttribute(root, "DeviceName", i.DeviceName);
			XmlToolkit.SetAttribute(root, "Platform", i.Platform);
			XmlToolkit.SetAttribute(root, "Version", i.Version);
			XmlToolkit.SetAttribute(root, "Culture", i.Culture);
			XmlToolkit.SetAttribute(root, "CoreVersion", this.CoreVersion);
			XmlToolkit.SetAttribute(root, "M2Id", i.M2Id);
			XmlToolkit.SetAttribute(root, "Environment.CommandLine", System.Environment.CommandLine);
			XmlToolkit.SetAttribute(root, "Environment.CurrentDirectory", System.Environment.CurrentDirectory);
			// IntPtr.Size is 8 only in a 64-bit process, so this records true there and false in a
			// 32-bit one.
			XmlToolkit.SetAttribute(root, "Environment.Is64BitProcess", System.IntPtr.Size == 8);
			XmlToolkit.SetAttribute(root, "DateTime", System.DateTime.Now);

			Stream ms = XmlableFactory.CreateMemoryStream();
			XmlToolkit.SaveXmlFile(xmlDoc, ms);
			// Rewinds the stream after writing, so whoever reads FileStream starts at the first
			// byte.
			ms.Position = 0;

			XmlZipSubFileInfo info = new XmlZipSubFileInfo();
			info.Entry = FileEntry;
			info.ForceEntry = true;
			info.FileStream = ms;
			info.NeedCleanUp = true;
			info.IsContent = false;

			yield return info;
		}
		#endregion // IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
		#region bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
		public bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
		{
			return true;
		}
		#endregion // bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
		#region void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
		public void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
		{
		}
		#endregion // void LoadSubContents(IXmlZipSubContents subContents, Stream stream)


	}


}
