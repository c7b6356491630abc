/*
 * Holds one application version record (version string, download link, description and creation
 * time) that reads and writes itself as XML attributes. Static helpers parse and order dotted
 * four-part version strings, and IsVersionFormat and Compare both go through GetVersionNumbers.
 */
using System;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.M2CloudData
{
	[Xmlable("M2AppVersion", IsUnique = true)]
	public class M2AppVersion : IXmlable
	{
		private string _version;
		public string Version { get { return _version; } set { _version = value; } }

		private string _downloadUrl;
		public string DownloadUrl { get { return _downloadUrl; } set { _downloadUrl = value; } }

		private string _description;
		public string Description { get { return _description; } set { _description = value; } }

		private DateTime _createdTime;
		public DateTime CreatedTime { get { return _createdTime; } set { _createdTime = value; } }

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_version = XmlToolkit.GetAttribute(xmlEle, "version");
			_downloadUrl = XmlToolkit.GetAttribute(xmlEle, "downloadUrl");
			_description = XmlToolkit.GetAttribute(xmlEle, "desc");
			// The third argument is the fallback, here DateTime's default value.
			_createdTime = XmlToolkit.GetDateTimeAttribute(xmlEle, "createdTime", new DateTime());
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "version", _version);
			XmlToolkit.SetAttribute(xmlEle, "downloadUrl", _downloadUrl);
			XmlToolkit.SetAttribute(xmlEle, "createdTime", _createdTime);
			XmlToolkit.SetAttribute(xmlEle, "desc", _description);
		}

		public static bool GetVersionNumbers(string version, out uint major, out uint minor, out uint build, out uint revision)
		{
			major = minor = build = revision = 0;
			if (string.IsNullOrEmpty(version))
				return false;
			string[] nums = version.Split('.');
			if (nums.Length != 4)
				return false;

			if (!uint.TryParse(nums[0], out major))
				return false;
			if (!uint.TryParse(nums[1], out minor))
				return false;
			if (!uint.TryParse(nums[2], out build))
				return false;
			if (!uint.TryParse(nums[3], out revision))
				return false;

			return true;
		}

		public static bool IsVersionFormat(string version)
		{
			uint major, minor, build, revision;
			return GetVersionNumbers(version, out major, out minor, out build, out revision);
		}

		public static int Compare(string version1, string version2)
		{
			uint major1, minor1, build1, revision1;
			GetVersionNumbers(version1, out major1, out minor1, out build1, out revision1);
			uint major2, minor2, build2, revision2;
			GetVersionNumbers(version2, out major2, out minor2, out build2, out revision2);

			if (major1 < major2)
				return -1;
			if (major1 > major2)
				return 1;
			if (minor1 < minor2)
				return -1;
			if (minor1 > minor2)
				return 1;
			if (build1 < build2)
				return -1;
			if (build1 > build2)
				return 1;
			if (revision1 < revision2)
				return -1;
			if (revision1 > revision2)
				return 1;
			return 0;
		}

		public M2AppVersion()
		{
		}
	}
}
