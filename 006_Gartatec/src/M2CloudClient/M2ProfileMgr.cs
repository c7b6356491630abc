/*
 * Manages one profile folder on disk. Product databases, HTML forms, print templates and bids each
 * go through their own private CloudSyncFileMgr subclass, and each of those is pointed at a
 * subfolder whenever ProfileFolder changes. On top of them it caches loaded HTML forms, picks the
 * shape HTML page whose size is closest to the one asked for, and merges print template XML with
 * the base template it names. It also keeps usage statistics in stat.dat and stores settings files
 * named from the client id and setting id. Set ProfileFolder first: every path derives from it and
 * is empty until then.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using Gartatec.Fep.Model;
using Gartatec.M2CloudData;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Print;

namespace Gartatec.M2CloudClient
{
	public sealed class M2ProfileMgr : IM2ProfileMgr
	{
		/// <summary>
		/// Only the product database and HTML form managers have their FilesChanged forwarded to
		/// this class's events; print template and bid changes raise nothing here.
		/// </summary>
		public M2ProfileMgr()
		{
			_pdbFileMgr.FilesChanged += new EventHandler(_pdbFileMgr_FilesChanged);
			_htmlFileMgr.FilesChanged += new EventHandler(_htmlFileMgr_FilesChanged);
		}

		private string _profileFolder;
		public string ProfileFolder
		{
			get { return _profileFolder; }
			set
			{
				// Returning on an unchanged value avoids reassigning every sub manager's Folder
				// for the same path.
				if (_profileFolder == value)
					return;

				_profileFolder = value;

				//ensure create all folders
				if (!string.IsNullOrEmpty(_profileFolder) && !Directory.Exists(_profileFolder))
				{
					// Subfolders are created only when the profile folder itself did not exist
					// yet, and only the product database and settings folders are created here.
					Directory.CreateDirectory(_profileFolder);

					Directory.CreateDirectory(ProductDatabaseFolder);
					Directory.CreateDirectory(SettingsFolder);
				}

				//set sub managers' folder
				_pdbFileMgr.Folder = ProductDatabaseFolder;
				// With a null or empty profile folder each sub manager receives string.Empty,
				// because every folder property below returns that in this case.
				_htmlFileMgr.Folder = HtmlFormFolder;
				_printTplMgr.Folder = PrintTplFolder;
				_bidFileMgr.Folder = BidFolder;
			}
		}
		/// <summary>
		/// Each subfolder is the profile folder combined with the matching M2ProfileType name, or
		/// empty when no profile folder is set.
		/// </summary>
		private string ProductDatabaseFolder { get { return string.IsNullOrEmpty(_profileFolder) ? string.Empty : Path.Combine(_profileFolder, M2ProfileType.ProductDatabase); } }
		private string HtmlFormFolder { get { return string.IsNullOrEmpty(_profileFolder) ? string.Empty : Path.Combine(_profileFolder, M2ProfileType.HTMLForm); } }
		private string PrintTplFolder { get { return string.IsNullOrEmpty(_profileFolder) ? string.Empty : Path.Combine(_profileFolder, M2ProfileType.PrintTemplate); } }
		private string BidFolder { get { return string.IsNullOrEmpty(_profileFolder) ? string.Empty : Path.Combine(_profileFolder, M2ProfileType.Bid); } }

		#region html form

		#region html form sub manager

		/// <summary>
		/// Only this sub manager passes store agents (HtmlFormStore.Agents) to the base; the other
		/// three pass null. Documents come from Shape.Factory and metas from CloudFactory.
		/// </summary>
		private class HtmlFormFileMgr : CloudSyncFileMgr<IHtmlFormMetas, IHtmlForm>
		{
			public HtmlFormFileMgr()
				: base(HtmlFormStore.Agents, M2ProfileType.HTMLFormExtension)
			{ }

			override public IHtmlForm CreateDocument()
			{
				return Shape.Factory.CreateHtmlForm();
			}

			/// <summary>
			/// Builds blank metas for a new id and writes that id into their sync meta.
			/// </summary>
			public override IHtmlFormMetas CreateMetas(string id)
			{
				IHtmlFormMetas obj = CloudFactory.Instance.CreateHtmlFormMetas();
				obj.CloudSyncMeta.Id = id;
				return obj;
			}

			/// <summary>
			/// Rebuilds metas from sub contents already read out of a stored file.
			/// </summary>
			public override IHtmlFormMetas CreateMetas(IXmlZipSubContents cnts)
			{
				IHtmlFormMetas metas = CloudFactory.Instance.CreateHtmlFormMetas(cnts);
				return metas;
			}
		}

		private HtmlFormFileMgr _htmlFileMgr = new HtmlFormFileMgr();
		/// <summary>
		/// Loaded forms, keyed by id. LoadHtmlForm fills it, and OnHtmlFormsChanged empties it so
		/// that forms are read again after the files change.
		/// </summary>
		private Dictionary<string, IHtmlForm> _formCahce = new Dictionary<string, IHtmlForm>();

		private void _htmlFileMgr_FilesChanged(object sender, EventArgs e)
		{
			OnHtmlFormsChanged();
		}
		#endregion

		private const char ShapeHtmlFormFileNameSep = '-';
		/// <summary>
		/// Support files count as HTML pages only with one of these two extensions, compared
		/// without regard to case.
		/// </summary>
		private const string HtmExt = ".htm";
		private const string HtmlExt = ".html";

		public DateTime? HtmlFormsLastSyncTime { get { return _htmlFileMgr.LastSyncTime; } set { _htmlFileMgr.LastSyncTime = value; } }

		internal string GetHtmlFormFilePath(string id)
		{
			return _htmlFileMgr.GetFilePath(id);
		}

		#region CRUD
		public IEnumerable<IHtmlFormMetas> HtmlForms
		{
			get { return _htmlFileMgr.Files; }
		}

		public IHtmlFormMetas GetHtmlForm(string id)
		{
			return _htmlFileMgr.Find(id);
		}

		internal void ReloadHtmlForms()
		{
			_htmlFileMgr.ReloadFiles();
		}

		/// <summary>
		/// Returns null for a null or empty id. On a cache hit it returns the same instance as
		/// before. Otherwise it loads into a new HtmlForm that has its own random base folder under
		/// the client instance path, then caches the result.
		/// </summary>
		public IHtmlForm LoadHtmlForm(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;

			IHtmlForm form;
			_formCahce.TryGetValue(id, out form);
			if (form != null)
				return form;

			form = new HtmlForm();
			IHtmlFormMetas old = _htmlFileMgr.Find(id);

			// The base folder is assigned before LoadFile receives the form, so each loaded form
			// gets a separate directory.
			form.XmlZipBaseFolder = XmlZip.GetRandomDir(M2Client.Instance.InstancePath, "HTM");
			_htmlFileMgr.LoadFile(id, ref form);

			_formCahce[id] = form;
			return form;
		}

		/// <param name="type"></param>
		/// <param name="size">like: Base-card, Base-Cell, Paper-Card Paper-Cell or Card, Cell, Paper</param>
		public string GetShapeHtmlFormUrl(ShapeType type, HtmlFormSize size)
		{
			// Candidate names are ordered by how close their size is to the requested one, with
			// the bare type name last. The first candidate that maps to a non-empty path among the
			// form's HTML files is returned. Returns null when no shape form exists or nothing
			// matches.
			if (type == ShapeType.None)
				return null;

			IHtmlForm form = this.ShapeHtmlForm;
			if (form == null)
				return null;

			List<string> lowerSortedSizeList = GetLowerSortedHtmlNames(form, type, size);
			Dictionary<string, string> lowerNameFileDict = GetAllHtmlNameFiles(form);

			foreach (string name in lowerSortedSizeList)
			{
				string path;
				if (lowerNameFileDict.TryGetValue(name, out path) && !string.IsNullOrEmpty(path))
					return path;
			};

			return null;
		}

		/// <summary>
		/// Uses the first metas in Files order whose FormType is ShapeForm. It goes through
		/// LoadHtmlForm, so repeated reads hit the cache until the forms change.
		/// </summary>
		public IHtmlForm ShapeHtmlForm
		{
			get
			{
				IHtmlFormMetas metas = null;
				foreach (IHtmlFormMetas itm in _htmlFileMgr.Files)
				{
					if (itm.HtmlFormInfo.FormType == HtmlFormType.ShapeForm)
					{
						metas = itm;
						break;
					}
				}
				if (metas == null)
					return null;

				IHtmlForm form = LoadHtmlForm(metas.CloudSyncMeta.Id);
				return form;
			}
		}

		/// <summary>
		/// Orders sizes by their distance from Target. Ties go to the lower numeric value. If
		/// HtmlFormSize had values 0, 1 and 2 and Target were 1, the order would be 1, 0, 2: both 0
		/// and 2 are at distance 1, and 0 is lower.
		/// </summary>
		private class HtmlFormSizeSelectCmper : IComparer<HtmlFormSize>
		{
			public HtmlFormSize Target { get; set; }

			public int Compare(HtmlFormSize lhs, HtmlFormSize rhs)
			{
				if (lhs == rhs)
					return 0;

				int ld = Math.Abs((int)Target - (int)lhs);
				int rd = Math.Abs((int)Target - (int)rhs);

				if (ld < rd)
					return -1;
				else if (ld > rd)
					return 1;
				else
					return (int)lhs - (int)rhs;
			}
		}

		private List<string> GetLowerSortedHtmlNames(IHtmlForm form, ShapeType type, HtmlFormSize size)
		{
			List<string> lowerSortedSizeList = new List<string>();
			List<HtmlFormSize> sizeList = new List<HtmlFormSize>();
			HtmlFormSizeSelectCmper cmper = new HtmlFormSizeSelectCmper();
			cmper.Target = size;

			// Each enum value is inserted at the position BinarySearch reports (~rlt when absent),
			// so sizeList stays sorted under cmper while it is built.
			foreach (HtmlFormSize itm in Enum.GetValues(typeof(HtmlFormSize)))
			{
				int rlt = sizeList.BinarySearch(itm, cmper);
				if (rlt < 0)
					sizeList.Insert(~rlt, itm);
				else
					sizeList.Insert(rlt, itm);
			}

			foreach (HtmlFormSize itm in sizeList)
			{
				// Names take the lower-cased form type-size, so a file name matches whatever its
				// case. The bare type name added after the loop is the last fallback.
				lowerSortedSizeList.Add((type.ToString() + "-" + itm.ToString()).ToLower());
			}
			lowerSortedSizeList.Add(type.ToString().ToLower());

			return lowerSortedSizeList;
		}

		/// <summary>
		/// Returns the main HTML file's name, lower-cased and without its extension, or null when
		/// the form has no HtmlFile.
		/// </summary>
		private string GetLowerFormHtmlFileName(IHtmlForm form)
		{
			string name = null;
			if (!string.IsNullOrEmpty(form.HtmlFile))
				name = Path.GetFileNameWithoutExtension(form.HtmlFile).ToLower();

			return name;
		}

		/// <summary>
		/// Keys are lower-cased names without extension; values are the paths as stored on the
		/// form. The main HtmlFile goes in first, so a support HTML file with the same name
		/// replaces it, and later support files replace earlier ones.
		/// </summary>
		private Dictionary<string, string> GetAllHtmlNameFiles(IHtmlForm form)
		{
			Dictionary<string, string> lowerNameFileDict = new Dictionary<string, string>();

			string nm = GetLowerFormHtmlFileName(form);
			if (!string.IsNullOrEmpty(nm))
				lowerNameFileDict[nm] = form.HtmlFile;

			foreach (string itm in form.SupportFiles)
			{
				string name = Path.GetFileNameWithoutExtension(itm);
				if (string.IsNullOrEmpty(name))
					continue;

				string ext = Path.GetExtension(itm);
				if (string.Compare(ext, HtmExt, true) == 0 || string.Compare(ext, HtmlExt, true) == 0)
					lowerNameFileDict[name.ToLower()] = itm;
			}
			return lowerNameFileDict;
		}

		#endregion

		public bool RemoveHtmlForm(string id)
		{
			return _htmlFileMgr.RemoveFile(id);
		}

		public event EventHandler HtmlFormsChanged
		{
			add { _HtmlFormsChangedMgr.AddHandler(value); }
			remove { _HtmlFormsChangedMgr.RemoveHandler(value); }
		}
		private IEventHandlerMgr _HtmlFormsChangedMgr = EventHandlerMgr.Create();
		/// <summary>
		/// The cache is cleared even while the event is muted, so later LoadHtmlForm calls still
		/// read the changed files from disk.
		/// </summary>
		internal void OnHtmlFormsChanged()
		{
			_formCahce.Clear();

			if (_formsChangedEventEnabled)
				_HtmlFormsChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}

		private bool _formsChangedEventEnabled = true;
		/// <summary>
		/// Setting this to false only stops delivery of HtmlFormsChanged. It does not stop the
		/// cache from being cleared.
		/// </summary>
		internal bool FormsChangedEventEnabled { get { return _formsChangedEventEnabled; } set { _formsChangedEventEnabled = value; } }

		#endregion

		#region bid info

		#region bid sub manager

		/// <summary>
		/// CreateDocument throws, so bid documents are never created through this manager; BidInfo
		/// loads them with M2BidInfo.Load instead. Metas are plain DumbCloudSyncMetas.
		/// </summary>
		class BidFileMgr : CloudSyncFileMgr<ICloudSyncMetas, M2BidInfo>
		{
			public BidFileMgr()
				: base(null, M2ProfileType.BidExtension)
			{ }

			override public M2BidInfo CreateDocument()
			{
				throw new NotSupportedException();
			}

			public override ICloudSyncMetas CreateMetas(string id)
			{
				DumbCloudSyncMetas obj = new DumbCloudSyncMetas();
				obj.CloudSyncMeta.Id = id;
				return obj;
			}

			public override ICloudSyncMetas CreateMetas(IXmlZipSubContents cnts)
			{
				DumbCloudSyncMetas metas = new DumbCloudSyncMetas(cnts);
				return metas;
			}

		}

		private BidFileMgr _bidFileMgr = new BidFileMgr();
		/// <summary>
		/// The bid loaded from the first bid file, kept until ReloadBid resets it.
		/// </summary>
		private M2BidInfo _info = null;
		#endregion

		public DateTime? BidLastSyncTime { get { return _bidFileMgr.LastSyncTime; } set { _bidFileMgr.LastSyncTime = value; } }

		/// <summary>
		/// Checks the file count before the cache, so it returns null whenever no bid files exist,
		/// even if a bid was loaded earlier. Only the first entry in Files is ever loaded.
		/// </summary>
		public M2BidInfo BidInfo
		{
			get
			{
				if (_bidFileMgr.Files.Count == 0)
					return null;

				if (_info != null)
					return _info;

				string id = _bidFileMgr.Files[0].CloudSyncMeta.Id;
				string fl = GetBidFilePath(id);
				string uuid = XmlZip.GetRandomDir(M2Client.Instance.InstancePath, "BID");

				_info = M2BidInfo.Load(fl, uuid);
				return _info;
			}
		}

		internal string GetBidFilePath(string id)
		{
			return _bidFileMgr.GetFilePath(id);
		}

		#region CRUD
		public IEnumerable<ICloudSyncMetas> Bids
		{
			get { return _bidFileMgr.Files; }
		}

		/// <summary>
		/// Resetting _info makes the next BidInfo read use the reloaded file list.
		/// </summary>
		internal void ReloadBid()
		{
			_bidFileMgr.ReloadFiles();
			_info = null;
		}

		public ICloudSyncMetas GetBid(string id)
		{
			return _bidFileMgr.Find(id);
		}

		public bool RemoveBid(string id)
		{
			return _bidFileMgr.RemoveFile(id);
		}
		#endregion

		#endregion

		#region product database

		#region database sub manager
		
		/// <summary>
		/// Product databases are created through ProductFactory, with no store agents and metas
		/// from CloudFactory.
		/// </summary>
		class PDBFileMgr : CloudSyncFileMgr<IProductDBMetas, IProductDatabase>
		{
			public PDBFileMgr()
				: base(null, M2ProfileType.ProductDatabaseExtension)
			{ }

			override public IProductDatabase CreateDocument()
			{
				return ProductFactory.Instance.CreateProductDatabase();
			}

			public override IProductDBMetas CreateMetas(string id)
			{
				IProductDBMetas obj = CloudFactory.Instance.CreateProductDBMetas();
				obj.CloudSyncMeta.Id = id;
				return obj;
			}

			public override IProductDBMetas CreateMetas(IXmlZipSubContents cnts)
			{
				IProductDBMetas metas = CloudFactory.Instance.CreateProductDBMetas(cnts);
				return metas;
			}
		}

		private PDBFileMgr _pdbFileMgr = new PDBFileMgr();

		private void _pdbFileMgr_FilesChanged(object sender, EventArgs e)
		{
			OnProductDBsChanged();
		}
		#endregion

		#region In-App CRUD

		/// <summary>
		/// This list is exposed as is and has no link to the product database files. Whoever
		/// changes it must call OnCloudProductDBsChanged to notify listeners.
		/// </summary>
		public IList<M2CloudProductDB> CloudProductDBs { get { return _cloudProductDBs; } }
		List<M2CloudProductDB> _cloudProductDBs = new List<M2CloudProductDB>();

		public event EventHandler CloudProductDBsChanged
		{
			add { _CloudProductDBsChangedMgr.AddHandler(value); }
			remove { _CloudProductDBsChangedMgr.RemoveHandler(value); }
		}
		private IEventHandlerMgr _CloudProductDBsChangedMgr = EventHandlerMgr.Create();

		public void OnCloudProductDBsChanged()
		{
			_CloudProductDBsChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}

		#endregion

		#region management

		public DateTime? PDBsLastSyncTime { get { return _pdbFileMgr.LastSyncTime; } set { _pdbFileMgr.LastSyncTime = value; } }

		internal string GetPDBFilePath(string id)
		{
			return _pdbFileMgr.GetFilePath(id);
		}

		#region CRUD
		public IEnumerable<IProductDBMetas> ProductDBs
		{
			get { return _pdbFileMgr.Files; }
		}

		internal void ReloadPDBs()
		{
			_pdbFileMgr.ReloadFiles();
		}

		public IProductDBMetas GetProductDB(string id)
		{
			return _pdbFileMgr.Find(id);
		}

		/// <summary>
		/// The dirty flag, which defaults to true, is passed straight to the sub manager.
		/// </summary>
		public bool SaveProductDBMetas(string id, bool? dirty = true)
		{
			return _pdbFileMgr.SaveMetasToFile(id, dirty);
		}

		public IProductDBMetas UpdateProductDBMetasFromFile(string id)
		{
			return _pdbFileMgr.UpdateMetasFromFile(id);
		}

		public IProductDatabase NewProductDB(string name)
		{
			return _pdbFileMgr.NewFile(name, null);
		}

		public IProductDatabase LoadProductDB(string id)
		{
			return _pdbFileMgr.LoadFile(id);
		}

		public void SaveProductDB(IProductDatabase doc)
		{
			_pdbFileMgr.SaveFile(doc, null);
		}

		public IProductDBMetas GetProductDBMetas(IProductDatabase doc)
		{
			return _pdbFileMgr.GetMetas(doc);
		}

		public IProductDBMetas ImportProductDB(string source)
		{
			return _pdbFileMgr.ImportFile(source);
		}

		public IProductDBMetas ImportProductDB(Stream source)
		{
			return _pdbFileMgr.ImportFile(source, null);
		}

		public bool ExportProductDB(string id, string targetPath, bool overwrite)
		{
			return _pdbFileMgr.ExportFile(id, targetPath, overwrite);
		}

		public bool ExportProductDB(string id, Stream target)
		{
			return _pdbFileMgr.ExportFile(id, target);
		}

		public bool DeleteProductDB(string id)
		{
			return _pdbFileMgr.DeleteFile(id);
		}

		public bool RemoveProductDB(string id)
		{
			return _pdbFileMgr.RemoveFile(id);
		}

		public event EventHandler ProductDBsChanged { add { _ProductDBsChangedMgr.AddHandler(value); } remove { _ProductDBsChangedMgr.RemoveHandler(value); } }
		private IEventHandlerMgr _ProductDBsChangedMgr = EventHandlerMgr.Create();

		/// <summary>
		/// Raised from the product database manager's FilesChanged. Nothing is cached for databases
		/// here, so the flag only controls delivery.
		/// </summary>
		public void OnProductDBsChanged()
		{
			if (_pdbsChangedEventEnabled)
				_ProductDBsChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}

		private bool _pdbsChangedEventEnabled = true;
		internal bool PDBsChangedEventEnabled { get { return _pdbsChangedEventEnabled; } set { _pdbsChangedEventEnabled = value; } }

		#endregion

		#endregion

		#endregion

		#region print template

		#region print template sub manager

		/// <summary>
		/// Print template documents are never created here because CreateDocument throws;
		/// LoadPrintTemplate builds them from XML instead.
		/// </summary>
		class PrintTplFileMgr : CloudSyncFileMgr<ICloudSyncMetas, PrintDocument>
		{
			public PrintTplFileMgr()
				: base(null, M2ProfileType.PrintTemplateExtension)
			{ }

			public override PrintDocument CreateDocument()
			{
				throw new NotSupportedException();
			}

			public override ICloudSyncMetas CreateMetas(string id)
			{
				DumbCloudSyncMetas obj = new DumbCloudSyncMetas();
				obj.CloudSyncMeta.Id = id;
				return obj;
			}

			public override ICloudSyncMetas CreateMetas(IXmlZipSubContents cnts)
			{
				DumbCloudSyncMetas metas = new DumbCloudSyncMetas(cnts);
				return metas;
			}
		}

		private PrintTplFileMgr _printTplMgr = new PrintTplFileMgr();
		#endregion

		public DateTime? PrintTemplateLastSyncTime { get { return _printTplMgr.LastSyncTime; } set { _printTplMgr.LastSyncTime = value; } }

		internal string GetPrintTemplateFilePath(string id)
		{
			return _printTplMgr.GetFilePath(id);
		}

		#region CRUD
		public IEnumerable<ICloudSyncMetas> PrintTemplates
		{
			get { return _printTplMgr.Files; }
		}

		public ICloudSyncMetas GetPrintTemplate(string id)
		{
			return _printTplMgr.Find(id);
		}

		public bool SavePrintTemplateMetas(string id, bool? dirty = true)
		{
			return _printTplMgr.SaveMetasToFile(id, dirty);
		}

		internal void ReloadPrintTemplates()
		{
			_printTplMgr.ReloadFiles();
		}

		/// <summary>
		/// Returns null when the file's XML cannot be loaded. Inheritance is resolved on the raw
		/// XML before PrintDocument.Load builds the document, and the purpose is stamped on the
		/// result.
		/// </summary>
		public PrintDocument LoadPrintTemplate(string id, string purpose)
		{
			XmlDocument xmlDoc = XmlZip.LoadSerializedXml(GetPrintTemplateFilePath(id));
			if (xmlDoc == null)
				return null;

			ProcessInherit(xmlDoc, id);
			PrintDocument doc = PrintDocument.Load(xmlDoc);
			doc.Purpose = purpose;

			return doc;
		}

		/// <summary>
		/// The base attribute names another template by its CloudSyncMeta.Name; the first template
		/// with that name and a different id is used. The base is resolved recursively before it is
		/// merged, so for A based on B based on C, C is merged into B first and then B into A.
		/// Excluding the template's own id stops a template from naming itself as its base.
		/// </summary>
		private void ProcessInherit(XmlDocument xmlDoc, string id)
		{
			if (xmlDoc == null || xmlDoc.DocumentElement == null)
				return;

			string baseName = xmlDoc.DocumentElement.GetAttribute(PrintDocument._xmc_base);
			if (string.IsNullOrEmpty(baseName))
				return;

			string baseId = null;
			foreach (ICloudSyncMetas itm in this.PrintTemplates)
			{
				if (itm.CloudSyncMeta.Name == baseName && itm.CloudSyncMeta.Id != id)
				{
					baseId = itm.CloudSyncMeta.Id;
					break;
				}
			}
			if (string.IsNullOrEmpty(baseId))
				return;

			XmlDocument baseXmlDoc = XmlZip.LoadSerializedXml(GetPrintTemplateFilePath(baseId));
			ProcessInherit(baseXmlDoc, baseId);

			PrintDocument.ProcessInherit(xmlDoc, baseXmlDoc);
		}

		public bool RemovePrintTemplate(string id)
		{
			return _printTplMgr.RemoveFile(id);
		}

		public ICloudSyncMetas ImportPrintTemplate(string source)
		{
			return _printTplMgr.ImportFile(source);
		}

		public ICloudSyncMetas ImportPrintTemplate(Stream source)
		{
			return _printTplMgr.ImportFile(source, null);
		}
		#endregion

		#endregion

		#region stat

		/// <summary>
		/// _prev holds the totals saved to and loaded from disk; _cur collects only the current
		/// session.
		/// </summary>
		public M2UsageStats UsageStats { get { return _prev; } }
		M2UsageStats _prev = new M2UsageStats();

		public M2UsageStat CurUsageStat { get { return _cur; } }
		M2UsageStat _cur = new M2UsageStat();

		public string UsageStatPath
		{
			get { return string.IsNullOrEmpty(_profileFolder) ? string.Empty : Path.Combine(_profileFolder, "stat.dat"); }
		}

		/// <summary>
		/// Ends the session stat, merges it into the totals and starts a new one, then writes the
		/// totals. Write errors, including the one caused by an empty path when no profile folder
		/// is set, are swallowed, and the merged totals stay in memory.
		/// </summary>
		public void SaveUsageStat()
		{
			_cur.End();
			_prev.Merge(_cur);
			_cur = new M2UsageStat();

			XmlDocument doc = new XmlDocument();
			IXmlFormatter fmr = XmlableFactory.CreateXmlFormatter();
			fmr.Serialize(doc, _prev);
			try
			{
				doc.Save(UsageStatPath);
			}
			catch { }
		}

		/// <summary>
		/// XmlResolver is set to null so no external resources are resolved. A missing or
		/// unreadable file leaves the document empty before it is deserialized into _prev. A fresh
		/// session stat is started in every case.
		/// </summary>
		public void LoadUsageStat()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				if (File.Exists(UsageStatPath))
					doc.Load(UsageStatPath);
			}
			catch { }

			IXmlFormatter fmr = XmlableFactory.CreateXmlFormatter();
			fmr.Deserialize(doc, _prev);
			_cur = new M2UsageStat();
		}

		#endregion

		#region settings

		#region settings sub manager

		/// <summary>
		/// Store agent used when saving settings files. It writes the cloud sync meta entry and,
		/// after the save, updates that meta inside the intermediate file. The isInit flag is used
		/// for first-time files, so their meta gets IsModified false.
		/// </summary>
		private class SettingStoreAgent : IXmlZipStoreAgent
		{
			private bool _isInit = false;
			public SettingStoreAgent()
			{ }
			public SettingStoreAgent(bool isInit)
			{
				_isInit = isInit;
			}

			public string FileEntry
			{
				get { return CloudSyncMetaStore.CloudSyncMetaEntry; }
			}

			public bool PreSave(IXmlZipable doc, string targetFile)
			{
				return true;
			}

			public IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents)
			{
				if (subContents == null)
					subContents = doc.SubContents;

				// Falls back to the document's own sub contents, and yields at most one file info,
				// or none when nothing was saved.
				XmlZipSubFileInfo info = XmlZip.SaveSubXmlContent<ICloudSyncMeta>(subContents, CloudSyncMetaStore.CloudSyncMetaEntry, true);
				if (info == null)
					yield break;
				yield return info;
			}

			/// <summary>
			/// The meta comes from the document's sub contents, then from the existing target file,
			/// and otherwise is created new at revision 0. Modified time and flag change only when
			/// the new file differs from the target. Name and Id are both set to the file name
			/// without extension, for example "abc-ui" for abc-ui.m2s.
			/// </summary>
			public bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile)
			{
				if (!File.Exists(targetFile) || !File.Exists(intermediateFile))
					return true;

				ICloudSyncMeta metas = CloudSyncMetaStore.GetCloudSyncMeta(doc.SubContents, false);
				if (metas == null)
					metas = CloudSyncMetaStore.LoadCloudSyncMeta(targetFile);

				if (metas == null)
				{
					metas = CloudFactory.Instance.CreateCloudSyncMeta();
					metas.Revision = 0;
					metas.CreatedTime = DateTime.UtcNow;
					metas.ModifiedTime = DateTime.UtcNow;
					metas.IsModified = !_isInit;
					metas.IsDeleted = false;
				}
				else if (!XmlZip.AreDocumentSame(targetFile, intermediateFile, true))
				{
					metas.ModifiedTime = DateTime.UtcNow;
					metas.IsModified = !_isInit;
					metas.IsDeleted = false;
				}

				metas.Name = Path.GetFileNameWithoutExtension(targetFile);
				metas.Creator = M2Client.Instance.M2Id;
				metas.Modifier = M2Client.Instance.M2Id;
				metas.Id = Path.GetFileNameWithoutExtension(targetFile);

				CloudSyncMetaStore.SaveCloudSyncMeta(intermediateFile, metas);

				return true;
			}

			/// <summary>
			/// Reads the meta entry from the stream and then fetches it from the sub contents with
			/// true as the flag.
			/// </summary>
			public void LoadSubContents(IXmlZipSubContents subContents, Stream stream)
			{
				XmlZip.LoadSubXmlContent<ICloudSyncMeta>(subContents, stream, CloudSyncMetaStore.CloudSyncMetaEntry);
				CloudSyncMetaStore.GetCloudSyncMeta(subContents, true);
			}
		}

		/// <summary>
		/// Wraps sub contents so that a CloudSyncMeta is present: Init adds one after construction
		/// and again after CopyFrom, which can replace the contents.
		/// </summary>
		class DumbCloudSyncMetas : XmlZipSubContentsWrapper, ICloudSyncMetas
		{
			public DumbCloudSyncMetas()
				: base(XmlableFactory.CreateXmlZipSubContents())
			{ Init(); }
			public DumbCloudSyncMetas(IXmlZipSubContents contents)
				: base(contents)
			{ Init(); }

			void Init()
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
				Init();
			}
		}

		/// <summary>
		/// Bundles every registered setting's data by id so that all settings export or import as
		/// one file. Settings with a null Data or Id are skipped, and a repeated id keeps the last
		/// data.
		/// </summary>
		[Xmlable("M2SettingsObj", IsUnique = true)]
		class M2SettingsObj : IXmlZipable, IXmlable
		{
			protected M2SettingsObj()
			{ }

			public M2SettingsObj(List<IM2Setting> settings)
			{
				foreach (IM2Setting itm in settings)
				{
					if (itm.Data == null || itm.Id == null)
						continue;
					_datas[itm.Id] = itm.Data;
				}
			}

			public string XmlZipBaseFolder { get; set; }

			IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
			public IXmlZipSubContents SubContents
			{
				get { return _subContents; }
				set
				{
					// Null sub contents are rejected with ArgumentNullException.
					if (value == null)
						throw new ArgumentNullException();

					_subContents = value;
					OnSubContentsChanged();
				}
			}

			public event EventHandler SubContentsChanged
			{
				add { _SubContentsChangedMgr.AddHandler(value); }
				remove { _SubContentsChangedMgr.RemoveHandler(value); }
			}
			private IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();

			protected void OnSubContentsChanged()
			{
				_SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
			}

			/// <summary>
			/// Copies each imported entry into the live data object that has the same id. Ids not
			/// registered in _datas are ignored, so importing never adds new settings.
			/// </summary>
			public void FromXml(XmlElement xmlEle, IXmlContext cnt)
			{
				Dictionary<string, IXmlable> settings = new Dictionary<string, IXmlable>();
				XmlToolkit.FromChildElementDict<IXmlable>(xmlEle, cnt, null, settings);
				IXmlFormatter xmlFormatter = XmlableFactory.CreateXmlFormatter();
				foreach (var kvp in settings)
				{
					IXmlable temp;
					_datas.TryGetValue(kvp.Key, out temp);
					if (temp == null)
						continue;
					xmlFormatter.CopyData(temp, kvp.Value);
				}

			}
			public void ToXml(XmlElement xmlEle, IXmlContext cnt)
			{
				XmlToolkit.ToChildElementDict<IXmlable>(xmlEle, cnt, null, _datas, true);
			}

			#region dump data holder

			Dictionary<string, IXmlable> _datas = new Dictionary<string, IXmlable>();
			#endregion
		}

		#endregion

		List<IM2Setting> _settings = new List<IM2Setting>();
		public IList<IM2Setting> Settings { get { return _settings; } }

		/// <summary>
		/// Reads the meta of each registered setting's file. Missing files, and files from which no
		/// meta is read, are skipped.
		/// </summary>
		public IList<ICloudSyncMeta> LoadSettingMeta()
		{
			List<ICloudSyncMeta> metaList = new List<ICloudSyncMeta>();
			foreach (IM2Setting itm in _settings)
			{
				string path = GetUserSettingPath(itm.Id);
				if (!File.Exists(path))
					continue;

				ICloudSyncMeta meta = CloudSyncMetaStore.LoadCloudSyncMeta(path);
				if (meta != null)
					metaList.Add(meta);
			}
			return metaList;
		}

		private readonly string SettingExt = ".m2s";

		public bool SaveSetting(IM2Setting obj)
		{
			if (obj == null) return false;
			return SaveSetting(obj.Data, obj.Id);
		}
		/// <summary>
		/// Returns false for null data or an empty id. Exceptions during the save are logged and
		/// reported as false.
		/// </summary>
		public bool SaveSetting(IXmlZipable xmlZip, string settingId)
		{
			if (xmlZip == null || string.IsNullOrEmpty(settingId))
				return false;

			try
			{
				List<IXmlZipStoreAgent> agents = new List<IXmlZipStoreAgent>();
				agents.Add(_settingStoreAgent);
				return XmlZip.Save(xmlZip, GetUserSettingPath(settingId), agents);
			}
			catch (Exception err)
			{
				LogCldClient.LogError(err);
				return false;
			}
		}

		/// <summary>
		/// The file name joins the client's M2Id and the setting id: M2Id "abc" and setting "ui"
		/// give Settings/abc-ui.m2s. The result is empty when no profile folder is set.
		/// </summary>
		public string GetUserSettingPath(string settingId)
		{
			string m2Id = M2Client.Instance.M2Id;
			string cloudId = m2Id + "-" + settingId;

			return GetSettingPath(cloudId);
		}

		public string GetSettingPath(string cloudId)
		{
			if (string.IsNullOrEmpty(this.SettingsFolder))
				return string.Empty;

			string m2Id = M2Client.Instance.M2Id;

			return Path.Combine(this.SettingsFolder, cloudId + SettingExt);
		}

		public void LoadSetting(IM2Setting obj)
		{
			if (obj == null)
				return;
			LoadSetting(obj.Data, obj.Id);
		}
		/// <summary>
		/// Gives the data a random base folder if it has none. An existing file is loaded with the
		/// meta store agent. Otherwise the current data is saved as the first file with an init
		/// agent, so its meta is not marked modified. Errors are only logged.
		/// </summary>
		public void LoadSetting(IXmlZipable xmlZip, string settingId)
		{
			if (xmlZip == null || string.IsNullOrEmpty(settingId))
				return;

			if (string.IsNullOrEmpty(xmlZip.XmlZipBaseFolder))
				xmlZip.XmlZipBaseFolder = XmlZip.GetRandomDir(M2Client.Instance.InstancePath, "SET");

			List<IXmlZipStoreAgent> agents = new List<IXmlZipStoreAgent>();
			agents.Add(CloudSyncMetaStoreClient.CloudSyncMetaStoreAgent);
			try
			{
				string newFile = GetUserSettingPath(settingId);
				if (File.Exists(newFile))
				{
					XmlZip.Load(xmlZip, newFile, agents);
				}
				else
				{
					List<IXmlZipStoreAgent> agents2 = new List<IXmlZipStoreAgent>();
					agents2.Add(new SettingStoreAgent(true));
					XmlZip.Save(xmlZip, newFile, agents2);
				}
			}
			catch (Exception err)
			{
				LogCldClient.LogError(err);
			}
		}

		private SettingStoreAgent _settingStoreAgent = new SettingStoreAgent();

		private string SettingsFolder { get { return string.IsNullOrEmpty(_profileFolder) ? string.Empty : Path.Combine(_profileFolder, "Settings"); } }

		public void SaveSettings()
		{
			foreach (IM2Setting itm in _settings)
			{
				SaveSetting(itm.Data, itm.Id);
			}
		}

		public void LoadSettings()
		{
			foreach (IM2Setting itm in _settings)
			{
				LoadSetting(itm.Data, itm.Id);
			}
		}

		/// <summary>
		/// Flat XML is switched off only for this save. The finally block restores the global
		/// setting even when the save throws.
		/// </summary>
		public bool ExportSettings(string target)
		{
			M2SettingsObj settingsObj = new M2SettingsObj(_settings);

			//Disable flat xml, make a zip to save
			bool isXmlFlat = XmlableSetting.IsFlatXml;
			try
			{
				XmlableSetting.IsFlatXml = false;
				return XmlZip.Save(settingsObj, target);
			}
			finally
			{
				XmlableSetting.IsFlatXml = isXmlFlat;
			}

		}

		/// <summary>
		/// Loads into the live settings' data objects through M2SettingsObj, using a fixed Settings
		/// folder under the instance path. Nothing is written to the profile's settings files here.
		/// </summary>
		public void ImportSettings(string source)
		{
			M2SettingsObj settingsObj = new M2SettingsObj(_settings);
			settingsObj.XmlZipBaseFolder = Path.Combine(M2Client.Instance.InstancePath, "Settings");
			XmlZip.Load(settingsObj, source);
		}

		#endregion
	}
}
