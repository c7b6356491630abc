/*
 * Entry point to the client singleton, plus XML file helpers that keep a ".bak" copy beside the
 * file. SaveXmlDoc moves the existing file aside to the backup before writing. LoadXmlDoc falls
 * back to that backup when the main file cannot be read. Save and load errors are logged through
 * LogCldClient and reported as false rather than thrown.
 */
using System;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudClient
{
	public static class M2Client
	{
		#region public static IM2Client Instance
		public static IM2Client Instance
		{
			get
			{
				return M2ClientInfo.Instance;
			}
		}
		#endregion // public static IM2Client Instance

		#region public static bool SaveXmlDoc(System.Xml.XmlDocument doc, string path)
		public static bool SaveXmlDoc(System.Xml.XmlDocument doc, string path)
		{
			string bakPath = path + ".bak";
			// An older backup is deleted first, because File.Move throws if the destination
			// already exists. These moves sit outside the try, so an I/O error here reaches the
			// caller instead of returning false.
			if (System.IO.File.Exists(path))
			{
				if (System.IO.File.Exists(bakPath))
					System.IO.File.Delete(bakPath);
				System.IO.File.Move(path, bakPath);
			}
			try
			{
				XmlToolkit.SaveXmlFile(doc, path);
			}
			catch (Exception ex)
			{
				LogCldClient.LogError("SaveXmlDoc failed, path {0}", path);
				LogCldClient.LogError(ex);
				// The backup is put back only when the failed write left no file at path.
				// Otherwise the backup stays as path.bak.
				if (!System.IO.File.Exists(path) && System.IO.File.Exists(bakPath))
					System.IO.File.Move(bakPath, path);
				return false;
			}
			return true;
		}

		#endregion // public static bool SaveXmlDoc(System.Xml.XmlDocument doc, string path)
		#region public static bool LoadXmlDoc(System.Xml.XmlDocument doc, string path)

		public static bool LoadXmlDoc(System.Xml.XmlDocument doc, string path)
		{
			// When neither the main file nor its backup exists, this returns false.
			if (System.IO.File.Exists(path) == false && System.IO.File.Exists(path + ".bak") == false)
				return false;

			try
			{
				doc.Load(path);
				return true;
			}
			catch (Exception ex)
			{
				LogCldClient.LogError("LoadXmlDoc failed, path {0}", path);
				LogCldClient.LogError(ex);
			}

			string bakPath = path + ".bak";
			if (System.IO.File.Exists(bakPath) == false)
				return false;

			// The backup is promoted to the main path. bakPath is then pointed at path so the next
			// load reads the moved file. If the move fails, the error is swallowed and the load
			// reads the backup where it is.
			try
			{
				if (System.IO.File.Exists(path))
					System.IO.File.Delete(path);
				System.IO.File.Move(bakPath, path);
				bakPath = path;
			}
			catch { }

			try
			{
				doc.Load(bakPath);
				return true;
			}
			catch (Exception ex)
			{
				LogCldClient.LogError("LoadXmlDoc failed, path {0}", bakPath);
				LogCldClient.LogError(ex);
			}

			return false;
		}
		#endregion // public static bool LoadXmlDoc(System.Xml.XmlDocument doc, string path)
	}
}
