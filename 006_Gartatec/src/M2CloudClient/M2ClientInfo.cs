/*
 * Keeps the one client-side state for the cloud service: the signed-in id, password, cookies,
 * license and the profile, project and tag managers. It also copies device and application
 * settings into the default parameters of a shared M2CloudApi. Setting ClientRootPath loads the
 * encrypted client info, then the cookies and license of the stored id; logins reset cookies, call
 * the API and save that state back. Each synced item kind has a nested CloudSyncObj subclass whose
 * Sync pairs cloud and local metadata by id and then uploads, downloads, splits conflicts or
 * removes each item. CloudSyncing is raised before each step, and a handler can cancel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Net;
using Gartatec.Xmlable;
using Gartatec.M2CloudData;
using Gartatec.Production;
using System.Linq;

namespace Gartatec.M2CloudClient
{
	/// <summary>
	/// FromXml and ToXml below carry only the id, the password and the per-user license map; all
	/// other state is set by callers or rebuilt at run time.
	/// </summary>
	[Xmlable("M2ClientInfo", IsUnique = true)]
	internal sealed class M2ClientInfo : IM2Client, IXmlable
	{
		#region Fields

		private M2AppType _appType;
		/// <summary>
		/// Assigned only in the constructor; cookies and URLs are swapped on this object in place
		/// through the Cookies and Urls properties.
		/// </summary>
		private M2CloudApi _cldApi;
		/// <summary>
		/// Optional; when null, the user MD5 map is neither loaded nor saved, and LoadUserLicense
		/// skips the MD5 check.
		/// </summary>
		private IUserLicDataStore _licDataStore;
		/// <summary>
		/// Stored trimmed and lower-cased by SetM2Id, null after LoadClientInfo finds no file, and
		/// empty after logout; when set, it is also the folder name for per-user data under
		/// ClientRootPath.
		/// </summary>
		private string _m2Id;
		private string _password;
		/// <summary>
		/// Created from the application id and null until ApplicationId is set; its LicenseData
		/// object is filled in place by deserialization and by SetLicenseData rather than replaced.
		/// </summary>
		private IM2LicenseClient _license;

		/// <summary>
		/// The client info file sits directly under ClientRootPath; the cookie and license files
		/// sit in the per-user folder named after the id.
		/// </summary>
		private readonly string _infoFileName = "clientInfo.dat";
		private readonly string _cookieFileName = "userCloud.ck";
		private readonly string _licenseFileName = "userInfo.dat";

		private string _prjFileExt = string.Empty;
		private string _appId = string.Empty;
		private string _deviceId = string.Empty;
		private string _deviceName = string.Empty;
		private string _deviceInfo = string.Empty;
		private string _platform = string.Empty;
		private string _version = string.Empty;
		private string _coreVersion = string.Empty;
		private string _culture = string.Empty;
		private string _clientRootPath = string.Empty;
		private string _instancePath = string.Empty;
		private string _serverRootUrl = string.Empty;

		/// <summary>
		/// Maps each id to the encrypted creation time of that user's license file, as recorded by
		/// SaveUserLicense; it travels inside the client info file.
		/// </summary>
		private Dictionary<string, string> _dictLicInfo = new Dictionary<string, string>();
		/// <summary>
		/// Maps each id to the MD5 of that user's license file; it is stored through _licDataStore,
		/// not in the client info file.
		/// </summary>
		private Dictionary<string, string> _dictUserMd5 = new Dictionary<string, string>();

		private M2ProfileMgr _profileMgr = new M2ProfileMgr();
		private M2ProjectMgr _projectMgr = new M2ProjectMgr();
		/// <summary>
		/// One object serves both the TagMgr and the FolderMgr properties.
		/// </summary>
		private M2ProjectMiscMgr _tagMgr = new M2ProjectMiscMgr();

		private IEventHandlerMgr _M2IdChangedMgr = EventHandlerMgr.Create();
		/// <summary>
		/// Separate lock objects guard the add and remove accessors of DataTransfered and
		/// MessageSent.
		/// </summary>
		private object objDataTransfered = new object();
		private object objMessageSent = new object();
		private IEventHandlerMgr<M2CloudSyncingEventArgs> _CloudSyncingMgr = EventHandlerMgr.Create<M2CloudSyncingEventArgs>();

		#endregion

		/// <summary>
		/// Private, so the static _instance is the only object. The API starts with an empty cookie
		/// jar and URLs built from an empty root until ServerRootUrl is set; ClientInstanceId is a
		/// fresh GUID as 32 hex digits, new for each process.
		/// </summary>
		private M2ClientInfo()
		{
			_cldApi = new M2CloudApi(new CookieContainer(), new M2CloudUrls(""));
			_cldApi.DefaultParas.ClientInstanceId = Guid.NewGuid().ToString("N");
		}

		#region Properties

		/// <summary>
		/// This setter and those of the device, platform, version and culture properties store the
		/// value locally and also copy it into _cldApi.DefaultParas, so later API requests carry it
		/// without further calls.
		/// </summary>
		public M2AppType ApplicationType
		{
			get { return _appType; }
			set
			{
				_appType = value;
				_cldApi.DefaultParas.ApplicationType = value;
			}
		}

		public string ProjectFileExtension
		{
			get { return _prjFileExt; }
			set
			{
				_prjFileExt = value;
				_projectMgr.FileExtension = value;
			}
		}

		public string ApplicationId
		{
			get { return _appId; }
			// Setting the same id is a no-op and keeps the current license object. A new id
			// creates a fresh license client; ArgumentException is thrown when ClientLicenses
			// returns none, before the API default parameters change.
			set
			{
				if (_appId == value)
					return;

				_appId = value;
				_license = ClientLicenses.CreateLicense(_appId);
				if (_license == null)
					throw new ArgumentException();

				_cldApi.DefaultParas.ApplicationId = value;
			}
		}

		public string DeviceId
		{
			get { return _deviceId; }
			set
			{
				_deviceId = value;
				_cldApi.DefaultParas.DeviceId = value;
			}
		}

		public string DeviceName
		{
			get { return _deviceName; }
			set
			{
				_deviceName = value;
				_cldApi.DefaultParas.DeviceName = value;
			}
		}

		public string DeviceInfo
		{
			get { return _deviceInfo; }
			set
			{
				_deviceInfo = value;
				_cldApi.DefaultParas.DeviceInfo = value;
			}
		}

		public string Platform
		{
			get { return _platform; }
			set
			{
				_platform = value;
				_cldApi.DefaultParas.Platform = value;
			}
		}

		public string Version
		{
			get { return _version; }
			set
			{
				_version = value;
				_cldApi.DefaultParas.Version = value;
			}
		}

		public string CoreVersion
		{
			get { return _coreVersion; }
			set
			{
				_coreVersion = value;
				_cldApi.DefaultParas.CoreVersion = value;
			}
		}

		public string Culture
		{
			get { return _culture; }
			set
			{
				_culture = value;
				_cldApi.DefaultParas.Culture = value;
			}
		}

		public IUserLicDataStore LicDataStore
		{
			get { return _licDataStore; }
			set { _licDataStore = value; }
		}

		public string ClientRootPath
		{
			get { return _clientRootPath; }
			// The order matters: LoadClientInfo restores the id and license map, and then
			// LoadUserCookies and LoadUserLicense build their paths from that id. ApplicationId
			// must already be set when a stored id exists, because LoadUserLicense reads _license.
			// M2IdChanged fires only when the id differs before and after loading.
			set
			{
				Directory.CreateDirectory(value);
				_clientRootPath = value;

				string oldM2Id = _m2Id;
				LoadClientInfo();
				LoadUserCookies();
				LoadUserLicense();

				if (oldM2Id != _m2Id)
					OnM2IdChanged();
			}
		}

		public string InstancePath
		{
			get { return _instancePath; }
			set { _instancePath = value; }
		}

		/// <summary>
		/// Urls is rebuilt from the root on every set, even when the value is unchanged.
		/// </summary>
		public string ServerRootUrl
		{
			get { return _serverRootUrl; }
			set
			{
				if (_serverRootUrl != value)
					_serverRootUrl = value;

				Urls = new M2CloudUrls(_serverRootUrl);
			}
		}

		/// <summary>
		/// Passes the current cookies and the optional timeout to the API; CloudSyncProfiles and
		/// CloudUploadLogs make the same call before doing anything else.
		/// </summary>
		public bool UpdateUrls(int? timeout)
		{
			return _cldApi.UpdateUrls(Cookies, timeout);
		}

		public string M2Id
		{
			get { return _m2Id; }
		}

		/// <summary>
		/// Returns false without side effects when the raw value equals the stored one. Otherwise
		/// it stores the value trimmed and lower-cased and points the managers at that user's
		/// folders: " Ann " becomes "ann", with profiles in &lt;root&gt;/ann/Profiles. A null or
		/// empty id uses the Anonymous folder instead.
		/// </summary>
		private bool SetM2Id(string value)
		{
			if (_m2Id == value)
				return false;

			_m2Id = value;
			if (_m2Id != null)
				_m2Id = _m2Id.Trim().ToLower();

			string userFolder = string.IsNullOrEmpty(_m2Id) ? "Anonymous" : _m2Id;
			string profileFolder = Path.Combine(ClientRootPath, Path.Combine(userFolder, "Profiles"));
			string projectFolder = Path.Combine(ClientRootPath, Path.Combine(userFolder, "Projects"));

			// With no id, the Anonymous profile and project folders are deleted recursively;
			// errors such as a missing folder are swallowed.
			if (string.IsNullOrEmpty(_m2Id))
			{
				try
				{
					Directory.Delete(profileFolder, true);
					Directory.Delete(projectFolder, true);
				}
				catch (Exception)
				{
				}
			}

			_profileMgr.ProfileFolder = profileFolder;
			_projectMgr.ProjectFolder = projectFolder;
			// Tags use the user folder itself, not a subfolder.
			_tagMgr.TagFolder = Path.Combine(ClientRootPath, userFolder);
			return true;
		}

		public event EventHandler M2IdChanged
		{
			add { _M2IdChangedMgr.AddHandler(value); }
			remove { _M2IdChangedMgr.RemoveHandler(value); }
		}

		/// <summary>
		/// Raised by ClientRootPath when loading changes the id, and after each successful login.
		/// </summary>
		private void OnM2IdChanged()
		{
			_M2IdChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Does nothing while no user is signed in; otherwise it reloads each manager's data from
		/// the folders chosen by SetM2Id.
		/// </summary>
		public void ReloadM2IdData()
		{
			if (string.IsNullOrEmpty(M2Id))
				return;

			_profileMgr.LoadSettings();
			_profileMgr.LoadUsageStat();
			_profileMgr.ReloadPDBs();
			_profileMgr.ReloadHtmlForms();
			_profileMgr.ReloadPrintTemplates();
			_projectMgr.ReloadProjects();
			_profileMgr.ReloadBid();
			_tagMgr.ReloadDatas();
		}

		public string Password
		{
			get { return _password; }
			private set { _password = value; }
		}

		/// <summary>
		/// Urls and Cookies are views onto _cldApi, so assigning them replaces the state used by
		/// every later request.
		/// </summary>
		private M2CloudUrls Urls
		{
			get { return _cldApi.Urls; }
			set { _cldApi.Urls = value; }
		}

		private CookieContainer Cookies
		{
			get { return _cldApi.Cookies; }
			set { _cldApi.Cookies = value; }
		}

		/// <summary>
		/// Clearing the id switches the managers to the Anonymous folders and deletes their
		/// profiles and projects. The emptied id and password are then written to the client info
		/// file, and a fresh cookie jar drops the session.
		/// </summary>
		public void LogOutAndQuit()
		{
			SetM2Id(string.Empty);
			Password = string.Empty;
			Cookies = new CookieContainer();
			SaveClientInfo();
		}

		public IM2LicenseClient License
		{
			get { return _license; }
		}

		public IM2ProfileMgr ProfileMgr
		{
			get { return _profileMgr; }
		}

		public IM2ProjectMgr ProjectMgr
		{
			get { return _projectMgr; }
		}

		public IM2ProjectTagMgr TagMgr
		{
			get { return _tagMgr; }
		}

		public IM2ProjectFolderMgr FolderMgr
		{
			get { return _tagMgr; }
		}

		#endregion

		#region Local Storage

		/// <summary>
		/// Both fields are reset directly rather than through SetM2Id, so when no root or file is
		/// found, id and password stay null while the manager folders keep their previous paths.
		/// </summary>
		private bool LoadClientInfo()
		{
			_m2Id = null;
			_password = null;

			if (string.IsNullOrEmpty(ClientRootPath))
				return false;

			string path = Path.Combine(ClientRootPath, _infoFileName);
			if (!File.Exists(path))
				return false;

			// Deserialize calls FromXml on this object, which sets the id through SetM2Id and
			// refills _dictLicInfo.
			XmlDocument doc = LoadDecryptXmlDoc(path);
			IXmlFormatter f = XmlableFactory.CreateXmlFormatter();
			f.Deserialize(doc, this);

			// The MD5 map lives outside the client info file and is read only when a store is
			// attached.
			if (_licDataStore != null)
				StringToUserMd5(_licDataStore.LoadUserLicData());

			return true;
		}

		/// <summary>
		/// Decrypts the stored string and reads its UserLic child entries into _dictUserMd5; when
		/// the decrypt or parse fails, the document stays empty.
		/// </summary>
		private void StringToUserMd5(string str)
		{
			XmlDocument doc = new XmlDocument();
			// A null XmlResolver stops the parser from fetching external resources referenced by
			// the document.
			doc.XmlResolver = null;
			try
			{
				doc.LoadXml(ClientCrypt.DecryptString(str));
			}
			catch (Exception)
			{
			}

			XmlToolkit.FromChildElementDictString(doc.DocumentElement, null, "UserLic", _dictUserMd5, false);
		}

		/// <summary>
		/// Returns an empty document instead of throwing when the file is missing, decrypts to an
		/// empty string, or fails to read or parse; callers then deserialize from that empty
		/// document.
		/// </summary>
		private XmlDocument LoadDecryptXmlDoc(string filePath)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				if (File.Exists(filePath))
				{
					using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
					using (StreamReader reader = new StreamReader(fs))
					{
						string xml = ClientCrypt.DecryptString(reader.ReadToEnd());
						if (string.IsNullOrEmpty(xml))
							return doc;

						doc.LoadXml(xml);
					}
				}
			}
			catch (Exception)
			{
			}

			return doc;
		}

		/// <summary>
		/// Writes the client info file first and only then the MD5 map; if the file write fails,
		/// the map is not saved and false is returned.
		/// </summary>
		private bool SaveClientInfo()
		{
			string path = Path.Combine(ClientRootPath, _infoFileName);
			XmlDocument doc = new XmlDocument();
			IXmlFormatter f = XmlableFactory.CreateXmlFormatter();
			f.Serialize(doc, this);

			if (!SaveEncryptXmlDoc(doc, path))
				return false;

			if (_licDataStore != null)
				_licDataStore.SaveUserLicData(UserMd5ToString());

			return true;
		}

		/// <summary>
		/// Builds a Root element with the map as UserLic children and encrypts the whole XML;
		/// StringToUserMd5 reverses these steps.
		/// </summary>
		private string UserMd5ToString()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("Root"));
			IXmlFormatter f = XmlableFactory.CreateXmlFormatter();
			IXmlContext cnt = XmlableFactory.CreateXmlContext(f, doc, null);
			XmlToolkit.ToChildElementDictString(doc.DocumentElement, cnt, "UserLic", _dictUserMd5);
			return ClientCrypt.EncryptString(doc.OuterXml);
		}

		private bool SaveEncryptXmlDoc(XmlDocument doc, string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
				return false;

			string bakFile = filePath + ".sembak";
			DateTime? createTime = null;

			// A leftover backup is removed first, because File.Move throws when its target already
			// exists.
			if (File.Exists(bakFile))
				File.Delete(bakFile);

			if (File.Exists(filePath))
			{
				createTime = File.GetCreationTime(filePath);
				// Earlier saves leave the file read-only; the flag is cleared so the renamed
				// backup can be deleted after a successful write.
				File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
				File.Move(filePath, bakFile);
			}

			try
			{
				// CreateNew throws if the path still exists, so the write proceeds only once any
				// old file has been moved aside.
				using (FileStream fs = new FileStream(filePath, FileMode.CreateNew))
				using (StreamWriter writer = new StreamWriter(fs))
				{
					writer.Write(ClientCrypt.EncryptString(doc.OuterXml));
				}
			}
			catch (Exception)
			{
				// restore the backup file
				if (File.Exists(bakFile) && createTime.HasValue)
				{
					// The backup exists only if a previous file was present, which is also the
					// only case where createTime was captured; with no previous file, nothing is
					// restored.
					File.Move(bakFile, filePath);
					File.SetCreationTime(filePath, createTime.Value);
					File.SetAttributes(filePath, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
				}
				return false;
			}

			// The fresh creation time is the value LoadUserLicense later compares, and the
			// read-only, hidden and system flags are reapplied.
			File.SetCreationTime(filePath, DateTime.Now);
			File.SetAttributes(filePath, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);

			if (File.Exists(bakFile))
				File.Delete(bakFile);

			return true;
		}

		/// <summary>
		/// Without a root or a signed-in id, the path passed to LoadCookies is null. Cookies never
		/// ends up null, because a null result is replaced by an empty container.
		/// </summary>
		private void LoadUserCookies()
		{
			string path = null;
			if (!string.IsNullOrEmpty(ClientRootPath) && !string.IsNullOrEmpty(M2Id))
			{
				string userFolder = Path.Combine(ClientRootPath, M2Id);
				path = Path.Combine(userFolder, _cookieFileName);
			}

			CookieContainer cookies;
			M2CloudHttp.LoadCookies(out cookies, path);
			Cookies = cookies == null ? new CookieContainer() : cookies;
		}

		/// <summary>
		/// Returns false without writing when there is no root or no id; otherwise it creates the
		/// per-user folder and saves the current jar there.
		/// </summary>
		private bool SaveUserCookies()
		{
			if (string.IsNullOrEmpty(ClientRootPath) || string.IsNullOrEmpty(M2Id))
				return false;

			string userFolder = Path.Combine(ClientRootPath, M2Id);
			Directory.CreateDirectory(userFolder);
			string path = Path.Combine(userFolder, _cookieFileName);
			return M2CloudHttp.SaveCookies(Cookies, path);
		}

		/// <summary>
		/// Reads the per-user license file into the existing LicenseData object and then decides
		/// IsFileTrusted. With no root or no id, nothing happens, not even the instance-id update.
		/// </summary>
		private void LoadUserLicense()
		{
			string path = null;
			if (!string.IsNullOrEmpty(ClientRootPath) && !string.IsNullOrEmpty(M2Id))
			{
				string userFolder = Path.Combine(ClientRootPath, M2Id);
				path = Path.Combine(userFolder, _licenseFileName);
			}

			if (string.IsNullOrEmpty(path))
				return;

			XmlDocument doc = LoadDecryptXmlDoc(path);
			IXmlFormatter f = XmlableFactory.CreateXmlFormatter();
			f.Deserialize(doc, (IXmlable)_license.LicenseData);
			_license.Update();

			// Trust needs an entry for this id in _dictLicInfo and an existing file; otherwise the
			// data just loaded is kept but marked untrusted.
			if (string.IsNullOrEmpty(M2Id) || !_dictLicInfo.ContainsKey(M2Id) || !File.Exists(path))
			{
				_license.IsFileTrusted = false;
			}
			else
			{
				// The file's UTC creation time, in round-trip XML form and encrypted as in
				// SaveUserLicense, must equal the stored entry; recreating the file gives it a new
				// creation time and so breaks the match.
				string createTime = XmlConvert.ToString(File.GetCreationTimeUtc(path), XmlDateTimeSerializationMode.RoundtripKind);
				createTime = ClientCrypt.EncryptString(createTime);
				_license.IsFileTrusted = createTime == _dictLicInfo[M2Id];

				// With a data store attached, the file's MD5 must also match the stored value; a
				// missing map entry leaves md5 null.
				if (_license.IsFileTrusted && _licDataStore != null)
				{
					string md5;
					_dictUserMd5.TryGetValue(M2Id, out md5);
					_license.IsFileTrusted &= md5 == ClientCrypt.GetFileMD5(path);
				}
			}

			// Later API requests carry the loaded license's instance id.
			_cldApi.DefaultParas.LicenseInstanceId = _license.InstanceId;
		}

		/// <summary>
		/// Serializes LicenseData into the per-user license file, then records that file's new
		/// encrypted creation time and its MD5 under the current id, and persists both maps through
		/// SaveClientInfo. Returns false without saving when there is no root or id, or when the
		/// write fails.
		/// </summary>
		private bool SaveUserLicense()
		{
			if (string.IsNullOrEmpty(ClientRootPath) || string.IsNullOrEmpty(M2Id))
				return false;

			string userFolder = Path.Combine(ClientRootPath, M2Id);
			Directory.CreateDirectory(userFolder);
			string path = Path.Combine(userFolder, _licenseFileName);

			XmlDocument doc = new XmlDocument();
			IXmlFormatter f = XmlableFactory.CreateXmlFormatter();
			f.Serialize(doc, (IXmlable)_license.LicenseData);

			if (!SaveEncryptXmlDoc(doc, path))
				return false;

			string createTime = XmlConvert.ToString(File.GetCreationTimeUtc(path), XmlDateTimeSerializationMode.RoundtripKind);
			createTime = ClientCrypt.EncryptString(createTime);
			_dictLicInfo[M2Id] = createTime;
			_dictUserMd5[M2Id] = ClientCrypt.GetFileMD5(path);
			SaveClientInfo();
			return true;
		}

		#endregion

		#region Login

		public bool CloudRegister(string email, string psw, string firstName, string lastName, string phone, string businessName, string howFind, bool importPlan, bool demoRequest, out string msg)
		{
			msg = string.Empty;
			return _cldApi.Register(email, psw, firstName, lastName, phone, businessName, howFind, importPlan, demoRequest, out msg);
		}

		/// <summary>
		/// An empty user id or password fails at once without a request. The current cookies are
		/// swapped for an empty jar so the login runs without the previous session, and they are
		/// put back if the server rejects it.
		/// </summary>
		public bool CloudLogin(string userId, string psw, out bool isNeedSurvey, out string msg)
		{
			isNeedSurvey = false;
			msg = string.Empty;
			if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(psw))
				return false;

			CookieContainer oldCookies = Cookies;
			Cookies = new CookieContainer();
			if (!_cldApi.Login(userId.Trim(), psw, out isNeedSurvey, out msg))
			{
				Cookies = oldCookies;
				return false;
			}

			// On success the id is stored normalized, and LoginSuccess reloads the license for
			// this user, saves client info and cookies, and raises M2IdChanged.
			SetM2Id(userId);
			Password = psw;
			LoginSuccess(userId);
			return true;
		}

		/// <summary>
		/// Requires a provider name, user id and token. The signed-in id comes from the server's
		/// UserModel, not from the arguments, no password is stored, and the steps after success
		/// match LoginSuccess.
		/// </summary>
		public bool ThirdPartyLogin(string name, string email, string userId, string userName, string token, out string msg)
		{
			msg = string.Empty;
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(token))
				return false;

			CookieContainer oldCookies = Cookies;
			Cookies = new CookieContainer();
			UserModel user = _cldApi.ThirdPartyLogin(name, email, userId, userName, token, out msg);
			if (user == null)
			{
				Cookies = oldCookies;
				return false;
			}

			SetM2Id(user.UserAccount);
			LoadUserLicense();
			SaveClientInfo();
			SaveUserCookies();
			OnM2IdChanged();
			return true;
		}

		/// <summary>
		/// Each read sends a request to the server, and its message is discarded.
		/// </summary>
		public bool CloudIsLogined
		{
			get
			{
				string msg;
				return _cldApi.IsLogined(out msg);
			}
		}

		public bool CloudIsThirdPartyAdmin
		{
			get
			{
				string msg;
				return _cldApi.IsThirdPartyAdmin(out msg);
			}
		}

		/// <summary>
		/// Needs only a token; the id to sign in with is the one the server returns, and an empty
		/// result counts as failure and restores the old cookies.
		/// </summary>
		public bool CloudThirdPartyLogin(M2LoginType type, string token, string userId, string userEmail, string userName, out string msg)
		{
			msg = string.Empty;
			if (string.IsNullOrEmpty(token))
				return false;

			CookieContainer oldCookies = Cookies;
			Cookies = new CookieContainer();
			string m2Id = _cldApi.ThirdPartyLogin(type, token, userId, userEmail, userName, out msg);
			if (string.IsNullOrEmpty(m2Id))
			{
				Cookies = oldCookies;
				return false;
			}

			LoginSuccess(m2Id);
			return true;
		}

		/// <summary>
		/// License loading must follow SetM2Id because the license path is built from the id;
		/// SaveClientInfo then persists the new id, and SaveUserCookies writes the session jar into
		/// that user's folder.
		/// </summary>
		private void LoginSuccess(string userId)
		{
			SetM2Id(userId);
			LoadUserLicense();
			SaveClientInfo();
			SaveUserCookies();
			OnM2IdChanged();
		}

		public bool IsCloudLogined(out string msg, out bool logOutQuit)
		{
			return _cldApi.IsLogined(out msg, out logOutQuit);
		}

		public bool CloudUpload3rdPartyDefPrintProfile(string defName, string path, out string msg)
		{
			if (!_cldApi.ProfileUpload3rdPartyDefPrintProfile(defName, path, out msg))
				return false;

			return true;
		}

		#endregion

		#region Events

		/// <summary>
		/// Subscriptions pass straight to the API object's event, so _cldApi invokes the handlers.
		/// </summary>
		public event EventHandler<M2DataTransferedEventArgs> DataTransfered
		{
			add
			{
				lock (objDataTransfered)
				{
					_cldApi.DataTransfered += value;
				}
			}
			remove
			{
				lock (objDataTransfered)
				{
					_cldApi.DataTransfered -= value;
				}
			}
		}

		public event EventHandler<M2MessageSentEventArgs> MessageSent
		{
			add
			{
				lock (objMessageSent)
				{
					_cldApi.MessageSent += value;
				}
			}
			remove
			{
				lock (objMessageSent)
				{
					_cldApi.MessageSent -= value;
				}
			}
		}

		public event EventHandler<M2CloudSyncingEventArgs> CloudSyncing
		{
			add { _CloudSyncingMgr.AddHandler(value); }
			remove { _CloudSyncingMgr.RemoveHandler(value); }
		}

		/// <summary>
		/// Each overload returns true at once when nobody is subscribed, and otherwise returns
		/// false if a handler set IsCanceled; callers treat false as a request to stop.
		/// </summary>
		internal bool OnCloudSyncing(M2CloudSyncingEventArgs args)
		{
			if (_CloudSyncingMgr.IsEmpty)
				return true;

			_CloudSyncingMgr.DeliverEvent(this, args);
			return !args.IsCanceled;
		}

		/// <summary>
		/// Announces the start of a sync kind with an empty item name and zero counts.
		/// </summary>
		internal bool OnCloudSyncing(M2SyncType type)
		{
			if (_CloudSyncingMgr.IsEmpty)
				return true;

			M2CloudSyncingEventArgs args = new M2CloudSyncingEventArgs();
			args.SyncType = type;
			args.ItemName = string.Empty;
			args.SyncedItemCount = 0;
			args.TotalItemCount = 0;
			_CloudSyncingMgr.DeliverEvent(this, args);
			return !args.IsCanceled;
		}

		/// <summary>
		/// Progress report sent before each pair in Sync: index 2 with total 5 means two pairs have
		/// been handled and the third is next.
		/// </summary>
		internal bool OnCloudSyncing(int index, int total)
		{
			if (_CloudSyncingMgr.IsEmpty)
				return true;

			M2CloudSyncingEventArgs args = new M2CloudSyncingEventArgs();
			args.SyncedItemCount = index;
			args.TotalItemCount = total;
			_CloudSyncingMgr.DeliverEvent(this, args);
			return !args.IsCanceled;
		}

		/// <summary>
		/// Reports the item about to be processed; ProcessItem passes the local name, or the cloud
		/// name when no local item exists.
		/// </summary>
		internal bool OnCloudSyncing(string itemName)
		{
			if (_CloudSyncingMgr.IsEmpty)
				return true;

			M2CloudSyncingEventArgs args = new M2CloudSyncingEventArgs();
			args.ItemName = itemName;
			_CloudSyncingMgr.DeliverEvent(this, args);
			return !args.IsCanceled;
		}

		#endregion

		#region CloudProfileInterface

		/// <summary>
		/// Refreshes the URLs first and stops if that fails. Kinds run in the order Setting,
		/// ProductDB, HtmlForm, PrintTemplate, Bid. A cancel before any step returns false, but a
		/// failing step does not stop the next one, and msg holds whatever the last step wrote.
		/// </summary>
		public bool CloudSyncProfiles(out string msg, int? timeOut = null)
		{
			msg = string.Empty;
			if (!_cldApi.UpdateUrls(Cookies, timeOut))
				return false;

			if (!OnCloudSyncing(M2SyncType.Setting))
				return false;
			CloudSyncSettings(out msg);

			if (!OnCloudSyncing(M2SyncType.ProductDB))
				return false;
			CloudSyncPDBs(out msg);

			if (!OnCloudSyncing(M2SyncType.HtmlForm))
				return false;
			CloudSyncHtmlForms(out msg);

			if (!OnCloudSyncing(M2SyncType.PrintTemplate))
				return false;
			CloudSyncPrintTemplates(out msg);

			if (!OnCloudSyncing(M2SyncType.Bid))
				return false;
			CloudSyncBid(out msg);

			return true;
		}

		#region Bid

		/// <summary>
		/// Like every list method here, it clears the caller's list first, so the list holds only
		/// this response.
		/// </summary>
		public bool CloudBidList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			prts.Clear();
			return _cldApi.GetProfileList(M2ProfileType.Bid, fromTime, prts, out serverTime, out msg);
		}

		public bool CloudBidCommonList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			prts.Clear();
			return _cldApi.GetProfileCommonList(M2ProfileType.Bid, fromTime, prts, out serverTime, out msg);
		}

		public bool CloudBidInformation(string prtId, out ICloudSyncMeta formSyncMeta, out string msg)
		{
			return _cldApi.GetProfileInformation(M2ProfileType.Bid, prtId, out formSyncMeta, out msg);
		}

		public bool CloudBidDownload(string prtId, out string msg)
		{
			string destFile = _profileMgr.GetBidFilePath(prtId);
			return _cldApi.ProfileDownload(prtId, destFile, out msg);
		}

		#region Bid Sync

		/// <summary>
		/// Bids are read-only locally (third base argument true): they are only downloaded, or
		/// removed when gone from the cloud, and the base rules never upload, conflict-split,
		/// delete or archive them on the cloud.
		/// </summary>
		private class BidSyncObj : CloudSyncObj
		{
			public BidSyncObj(M2ClientInfo info)
				: base(info, M2SyncType.Bid, true) { }

			#region Sync Impl

			/// <summary>
			/// A null getter makes every bid sync fetch the full list, and the setter discards the
			/// server time.
			/// </summary>
			protected override DateTime? LastSyncTime
			{
				get { return null; }
				set { }
			}

			/// <summary>
			/// Common items are read into lst first. The user's items go into a separate list,
			/// because CloudBidList clears its argument, and are then appended. serverTime comes
			/// from the second call.
			/// </summary>
			protected override bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime)
			{
				if (!_info.CloudBidCommonList(fromTime, lst, out serverTime, out _syncMessage))
					return false;

				List<ICloudSyncMeta> ls = new List<ICloudSyncMeta>();
				if (!_info.CloudBidList(fromTime, ls, out serverTime, out _syncMessage))
					return false;

				foreach (ICloudSyncMeta m in ls)
					lst.Add(m);

				return true;
			}

			protected override bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo)
			{
				return _info.CloudBidInformation(id, out cloudInfo, out _syncMessage);
			}

			protected override IEnumerable<ICloudSyncMeta> LocalItems
			{
				get
				{
					foreach (var m in _info.ProfileMgr.Bids)
						yield return m.CloudSyncMeta;
				}
			}

			protected override ICloudSyncMeta GetLocalItem(string id)
			{
				var m = _info.ProfileMgr.GetBid(id);
				return m == null ? null : m.CloudSyncMeta;
			}

			protected override void ReloadLocalItems()
			{
				_info._profileMgr.ReloadBid();
			}

			protected override void OnSyncBegin()
			{

			}

			protected override void OnSyncEnd()
			{

			}

			protected override string GetFilePath(string localId)
			{
				return _info._profileMgr.GetBidFilePath(localId);
			}

			protected override bool LocalRemove(string id)
			{
				return _info._profileMgr.RemoveBid(id);
			}

			/// <summary>
			/// With a read-only sync IsUpload is false, so this is not reached by the base rules.
			/// </summary>
			protected override bool UploadFile(string localId, out ICloudSyncMeta uploaded)
			{
				uploaded = null;
				return false;
			}

			protected override bool DownloadFile(string localId)
			{
				return _info.CloudBidDownload(localId, out _syncMessage);
			}

			protected override bool CloudDelete(string id)
			{
				// it should not go here.
				LogCldClient.LogError("CloudDelete called during bid sync.");
				return false;
			}

			protected override bool CloudArchive(string id)
			{
				// it should not go here.
				LogCldClient.LogError("CloudArchive called during bid sync.");
				return false;
			}

			#endregion
		}

		public bool CloudSyncBid(out string msg)
		{
			BidSyncObj so = new BidSyncObj(this);
			return so.Sync(out msg);
		}

		#endregion

		#endregion

		#region Html Form

		public bool CloudHtmlFormList(DateTime? fromTime, IList<ICloudSyncMeta> forms, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			forms.Clear();
			return _cldApi.GetProfileList(M2ProfileType.HTMLForm, fromTime, forms, out serverTime, out msg);
		}

		public bool CloudHtmlFormCommonList(DateTime? fromTime, IList<ICloudSyncMeta> forms, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			forms.Clear();
			return _cldApi.GetProfileCommonList(M2ProfileType.HTMLForm, fromTime, forms, out serverTime, out msg);
		}

		public bool CloudHtmlFormInformation(string formId, out ICloudSyncMeta formSyncMeta, out string msg)
		{
			return _cldApi.GetProfileInformation(M2ProfileType.HTMLForm, formId, out formSyncMeta, out msg);
		}

		public bool CloudHtmlFormDownload(string formId, out string msg)
		{
			string destFile = _profileMgr.GetHtmlFormFilePath(formId);
			return _cldApi.ProfileDownload(formId, destFile, out msg);
		}

		#region Html Form Sync

		/// <summary>
		/// Read-only like bids, but this sync turns off the forms-changed event during a run and
		/// raises it once at the end.
		/// </summary>
		private class HtmlFormSyncObj : CloudSyncObj
		{
			public HtmlFormSyncObj(M2ClientInfo info)
				: base(info, M2SyncType.HtmlForm, true) { }

			#region Sync Impl

			/// <summary>
			/// The getter returns null, so each sync fetches the full list, while the setter still
			/// records the server time in the profile manager.
			/// </summary>
			protected override DateTime? LastSyncTime
			{
				get { return null; }
				set { _info.ProfileMgr.HtmlFormsLastSyncTime = value; }
			}

			/// <summary>
			/// Same merge as for bids: common forms first, then the user's forms, collected
			/// separately because each list call clears its argument.
			/// </summary>
			protected override bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime)
			{
				if (!_info.CloudHtmlFormCommonList(fromTime, lst, out serverTime, out _syncMessage))
					return false;

				List<ICloudSyncMeta> ls = new List<ICloudSyncMeta>();
				if (!_info.CloudHtmlFormList(fromTime, ls, out serverTime, out _syncMessage))
					return false;

				foreach (ICloudSyncMeta m in ls)
					lst.Add(m);

				return true;
			}

			protected override bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo)
			{
				return _info.CloudHtmlFormInformation(id, out cloudInfo, out _syncMessage);
			}

			protected override IEnumerable<ICloudSyncMeta> LocalItems
			{
				get
				{
					foreach (var m in _info.ProfileMgr.HtmlForms)
						yield return m.CloudSyncMeta;
				}
			}

			protected override ICloudSyncMeta GetLocalItem(string id)
			{
				var m = _info.ProfileMgr.GetHtmlForm(id);
				return m == null ? null : m.CloudSyncMeta;
			}

			protected override void ReloadLocalItems()
			{
				_info._profileMgr.ReloadHtmlForms();
			}

			protected override void OnSyncBegin()
			{
				_info._profileMgr.FormsChangedEventEnabled = false;
			}

			/// <summary>
			/// Re-enables the event and raises a single change notification for everything done
			/// since OnSyncBegin.
			/// </summary>
			protected override void OnSyncEnd()
			{
				_info._profileMgr.FormsChangedEventEnabled = true;
				_info._profileMgr.OnHtmlFormsChanged();
			}


			protected override string GetFilePath(string localId)
			{
				return _info._profileMgr.GetHtmlFormFilePath(localId);
			}

			protected override bool LocalRemove(string id)
			{
				return _info._profileMgr.RemoveHtmlForm(id);
			}

			protected override bool UploadFile(string localId, out ICloudSyncMeta uploaded)
			{
				LogCldClient.LogError("UploadFile called during Html form sync.");
				uploaded = null;
				return false;
			}

			protected override bool DownloadFile(string localId)
			{
				return _info.CloudHtmlFormDownload(localId, out _syncMessage);
			}

			protected override bool CloudDelete(string id)
			{
				// it should not go here.
				LogCldClient.LogError("CloudDelete called during Html form sync.");
				return false;
			}

			protected override bool CloudArchive(string id)
			{
				// it should not go here.
				LogCldClient.LogError("CloudArchive called during Html form sync.");
				return false;
			}

			#endregion
		}

		public bool CloudSyncHtmlForms(out string msg)
		{
			HtmlFormSyncObj so = new HtmlFormSyncObj(this);
			return so.Sync(out msg);
		}

		/// <summary>
		/// Syncs one form by id without touching the last sync time.
		/// </summary>
		public bool CloudSyncHtmlForm(string formId)
		{
			HtmlFormSyncObj so = new HtmlFormSyncObj(this);
			return so.Sync(formId);
		}

		#endregion

		public bool CloudAcceptHtmlFormShare(string formId, string token, out string msg)
		{
			return _cldApi.AcceptProfileShare(M2ProfileType.HTMLForm, formId, token, out msg);
		}

		/// <summary>
		/// Only a URI whose action is AcceptHtmlFormShare is handled; because &amp;&amp;
		/// short-circuits, the form is synced only after the share is accepted.
		/// </summary>
		public bool CloudAcceptSyncHtmlFormShare(M2UriScheme uri, out string msg)
		{
			msg = string.Empty;
			if (uri == null || uri.Action != M2UriAction.AcceptHtmlFormShare)
				return false;

			return CloudAcceptHtmlFormShare(uri["id"], uri["token"], out msg)
				&& CloudSyncHtmlForm(uri["id"]);
		}

		#endregion

		#region Cloud Product Database

		/// <summary>
		/// Each read asks the server for the URL. A null or empty result is returned as is;
		/// otherwise the application id is appended as an already percent-encoded from parameter.
		/// </summary>
		public string CloudPurchaseUrl
		{
			get
			{
				string errMsg = string.Empty;
				string url = _cldApi.GetPurchaseUrl(out errMsg);
				if (string.IsNullOrEmpty(url))
					return url;

				// add from field.
				url = url + "%3ffrom%3d" + M2Client.Instance.ApplicationId;
				return url;
			}
		}

		public bool CloudGetUserLicenseDatas(IList<IUserLicenseData> datas, out string msg)
		{
			msg = string.Empty;
			datas.Clear();
			return _cldApi.GetUserLicenseDatas(datas, out msg);
		}

		public bool CloudGetTrialLicenseDatas(IList<ITrialLicenseData> datas, out bool hasNonTrial, out string msg)
		{
			hasNonTrial = false;
			msg = string.Empty;
			datas.Clear();
			return _cldApi.GetTrialLicenseDatas(datas, out hasNonTrial, out msg);
		}

		/// <summary>
		/// Every license call here follows the same path: server call, VerifyCloudSignature, then
		/// SetLicenseData. A failure at either check returns false and leaves the current license
		/// untouched.
		/// </summary>
		public bool CloudGetTrialLicense(string licenseId, out string msg)
		{
			msg = string.Empty;
			IM2License licenseData;
			if (!_cldApi.GetTrialLicense(licenseId, out licenseData, out msg))
			{
				LogCldClient.LogWarn("ActivateLicense failed, appId: {0}, instanceId: {1}, msg: {2}",
					_appId, _license.InstanceId, msg);
				return false;
			}

			if (!ClientCrypt.VerifyCloudSignature(licenseData))
			{
				// We need to write the log here.
				LogCldClient.LogError("CloudActiveLicense Verify Signature failed.");
				return false;
			}

			SetLicenseData(licenseData);

			return true;
		}

		public bool CloudActivateLicense(string instanceId, out string msg)
		{
			msg = string.Empty;
			IM2License licenseData;
			if (!_cldApi.ActivateLicense(instanceId, out licenseData, out msg))
			{
				LogCldClient.LogWarn("ActivateLicense failed, appId: {0}, instanceId: {1}, msg: {2}",
					_appId, _license.InstanceId, msg);
				return false;
			}

			if (!ClientCrypt.VerifyCloudSignature(licenseData))
			{
				// We need to write the log here.
				LogCldClient.LogError("CloudActiveLicense Verify Signature failed.");
				return false;
			}

			SetLicenseData(licenseData);

			return true;
		}

		public bool CloudDeactivateLicense(string instanceId, out string msg)
		{
			msg = string.Empty;
			IM2License licenseData;
			if (!_cldApi.DeactivateLicense(instanceId, out licenseData, out msg))
			{
				LogCldClient.LogWarn("DeactivateLicense failed, appId: {0}, instanceId: {1}, msg: {2}",
					_appId, _license.InstanceId, msg);
				return false;
			}

			if (!ClientCrypt.VerifyCloudSignature(licenseData))
			{
				// We need to write the log here.
				LogCldClient.LogError("CloudActiveLicense Verify Signature failed.");

				return false;
			}

			SetLicenseData(licenseData);

			return true;
		}

		/// <summary>
		/// logOutQuit and updateInterval come from the server response; updateInterval is assigned
		/// only by the API call.
		/// </summary>
		public bool CloudUpdateLicense(out string msg, out bool logOutQuit, out TimeSpan? updateInterval)
		{
			msg = string.Empty;
			logOutQuit = false;
			IM2License licenseData;
			if (!_cldApi.UpdateLicense(out licenseData, out msg, out logOutQuit, out updateInterval))
			{
				LogCldClient.LogWarn("CloudUpdateLicense GetLicense failed, appId: {0}, instanceId: {1}, msg: {2}",
					_appId, _license.InstanceId, msg);
				return false;
			}

			if (!ClientCrypt.VerifyCloudSignature(licenseData))
			{
				// We need to write the log here.
				LogCldClient.LogError("CloudActiveLicense Verify Signature failed.");

				return false;
			}

			SetLicenseData(licenseData);

			return true;
		}

		/// <summary>
		/// Returns false for null input or for the very objects already held. Otherwise the new
		/// data is copied into the existing LicenseData, the license is recomputed and its file
		/// saved, and it is marked trusted; every caller here verifies the signature before this
		/// call.
		/// </summary>
		private bool SetLicenseData(IM2License licData)
		{
			if (licData == null || licData == _license || licData == _license.LicenseData)
				return false;

			// for HDP trial, not assign M2Id to cloud yet.
			if (M2Client.Instance.ApplicationType != M2AppType.RenoPlan
				&& string.Compare(licData.UserId, M2Id, true) != 0)
			{
				// For any application type other than RenoPlan, a license whose UserId differs
				// case-insensitively from the signed-in id is kept, but expired at
				// DateTime.MinValue and given a disable text.
				LogCldClient.LogError("the returned license user id: {0} is different with logined user id: {1}", licData.UserId, M2Id);

				licData.Expiration = DateTime.MinValue;
				licData.DisableDesc = "The license has been assigned to another user.";
			}

			// copy the licData into license data
			IXmlFormatter f = XmlableFactory.CreateXmlFormatter();
			f.CopyData(_license.LicenseData, licData);

			_license.Update();
			// SaveUserLicense records the file's new creation time and MD5, so the next
			// LoadUserLicense finds the file trusted.
			SaveUserLicense();
			_license.IsFileTrusted = true;

			_cldApi.DefaultParas.LicenseInstanceId = _license.InstanceId;

			return true;
		}

		/// <summary>
		/// Returns the new license's instance id, or null when the purchase or the signature check
		/// fails.
		/// </summary>
		public string CloudPurchaseLicense(Stream metadata, string appleId, decimal amount, string currencyCode, out string msg)
		{
			msg = string.Empty;

			IM2License licenseData;
			if (!_cldApi.PurchaseLicense(metadata, appleId, amount, currencyCode, out licenseData, out msg))
			{
				LogCldClient.LogWarn("CloudPurchaseIOSLicense failed, appId: {0}, msg: {1}", _appId, msg);
				return null;
			}

			if (!ClientCrypt.VerifyCloudSignature(licenseData))
			{
				// We need to write the log here.
				LogCldClient.LogError("CloudPurchaseLicense Verify Signature failed.");
				return null;
			}

			SetLicenseData(licenseData);

			return licenseData.InstanceId;
		}

		public string CloudPurchaseRestore(Stream metadata, string appleId, out string msg)
		{
			msg = string.Empty;

			IM2License licenseData;
			if (!_cldApi.PurchaseRestore(metadata, appleId, out licenseData, out msg))
			{
				LogCldClient.LogWarn("CloudPurchaseRestore failed, appId: {0}, msg: {1}", _appId, msg);
				return null;
			}

			if (!ClientCrypt.VerifyCloudSignature(licenseData))
			{
				// We need to write the log here.
				LogCldClient.LogError("CloudPurchaseRestore Verify Signature failed.");
				return null;
			}

			SetLicenseData(licenseData);

			return licenseData.InstanceId;
		}

		/// <summary>
		/// Clears the list first; failures are logged only while a user is signed in.
		/// </summary>
		public bool CloudPurchaseSubscriptions(List<AppleSubscriptionInfo> appleSubscriptionInfos, out string msg)
		{
			msg = string.Empty;
			appleSubscriptionInfos.Clear();

			if (!_cldApi.PurchaseSubscriptions(appleSubscriptionInfos, out msg))
			{
				if (!string.IsNullOrEmpty(M2Client.Instance.M2Id))
					LogCldClient.LogWarn("PurchaseSubscriptions failed, appId: {0}, msg: {1}", _appId, msg);
				return false;
			}

			return true;
		}

		public bool CloudPurchaseSubscription(string orginalTransactionId, out AppleSubscriptionInfo appleSubscriptionInfo, out string msg)
		{
			msg = string.Empty;

			if (!_cldApi.PurchaseSubscription(orginalTransactionId, out appleSubscriptionInfo, out msg))
			{
				if (!string.IsNullOrEmpty(M2Client.Instance.M2Id))
					LogCldClient.LogWarn("PurchaseSubscription failed, appId: {0}, msg: {1}", _appId, msg);
				return false;
			}

			return true;
		}

		public bool CloudPurchaseStorage(Stream metadata, string appleId, decimal amount, string currencyCode, out string msg)
		{
			msg = string.Empty;

			if (!_cldApi.PurchaseStorage(metadata, appleId, amount, currencyCode, out msg))
			{
				LogCldClient.LogWarn("CloudPurchaseIOSStorage failed, appId: {0}, msg: {1}", _appId, msg);
				return false;
			}

			return true;
		}

		public bool CloudIsDeviceActive(out string msg)
		{
			msg = string.Empty;

			return _cldApi.IsDeviceActive(out msg);
		}

		/// <summary>
		/// Failures are logged only while a user is signed in; unlike the list methods, this one
		/// does not clear versions first.
		/// </summary>
		public bool CloudGetAppUpdateVersions(IList<M2AppVersion> versions, bool acceptHtml, out string msg)
		{
			msg = string.Empty;
			if (!_cldApi.GetAppUpdateVersions(versions, acceptHtml, out msg))
			{
				if(!string.IsNullOrEmpty(M2Client.Instance.M2Id))
					LogCldClient.LogWarn("CloudGetAppUpdateVersions failed, appId: {0}, msg: {1}", _appId, msg);
				return false;
			}

			return true;
		}

		public bool CloudM2CloudPDBList(IList<M2CloudProductDB> pdbs, out string msg)
		{
			msg = string.Empty;
			return _cldApi.GetM2CloudPDBList(pdbs, out msg);
		}

		#region CloudProductDB Sync

		/// <summary>
		/// Product databases sync both ways (local not read-only) and use the persisted
		/// PDBsLastSyncTime, so each run asks only for changes since the last complete sync.
		/// </summary>
		private class PDBSyncObj : CloudSyncObj
		{
			public PDBSyncObj(M2ClientInfo info)
				: base(info, M2SyncType.ProductDB, false) { }

			#region Sync Impl

			protected override DateTime? LastSyncTime
			{
				get { return _info.ProfileMgr.PDBsLastSyncTime; }
				set { _info.ProfileMgr.PDBsLastSyncTime = value; }
			}

			/// <summary>
			/// Before listing, refreshes the manager's catalogue of cloud product databases and
			/// raises its change event; the outcome of that refresh does not affect the return
			/// value.
			/// </summary>
			protected override bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime)
			{
				_info.CloudM2CloudPDBList(_info.ProfileMgr.CloudProductDBs, out _syncMessage);
				_info.ProfileMgr.OnCloudProductDBsChanged();

				return _info.CloudPDBList(fromTime, lst, out serverTime, out _syncMessage);
			}

			protected override bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo)
			{
				return _info.CloudPDBInformation(id, out cloudInfo, out _syncMessage);
			}

			protected override IEnumerable<ICloudSyncMeta> LocalItems
			{
				get
				{
					foreach (var m in _info.ProfileMgr.ProductDBs)
						yield return m.CloudSyncMeta;
				}
			}

			protected override ICloudSyncMeta GetLocalItem(string id)
			{
				var m = _info.ProfileMgr.GetProductDB(id);
				return m == null ? null : m.CloudSyncMeta;
			}

			protected override void ReloadLocalItems()
			{
				_info._profileMgr.ReloadPDBs();
			}

			protected override void OnSyncBegin()
			{
				_info._profileMgr.PDBsChangedEventEnabled = false;
			}

			/// <summary>
			/// SyncCommon runs before the change event is re-enabled, so its reloads and any seeded
			/// databases are announced by the single OnProductDBsChanged call.
			/// </summary>
			protected override void OnSyncEnd()
			{
				SyncCommon();

				_info._profileMgr.PDBsChangedEventEnabled = true;
				_info._profileMgr.OnProductDBsChanged();
			}

			/// <summary>
			/// Seeds a user who has no live product database: when every local item is deleted or
			/// archived, or none exist, each non-deleted common database is downloaded, given a
			/// fresh 32-hex-digit id and renamed to that id's path. Downloads that fail are
			/// skipped.
			/// </summary>
			protected void SyncCommon()
			{
				// Reload local data
				ReloadLocalItems();

				// check if user has any PDB.  If a PDB exists, then do nothing.
				foreach (ICloudSyncMeta m in LocalItems)
					if (!m.IsDeleted && !m.IsArchived)
						return;

				// download common pdb
				List<ICloudSyncMeta> cmPdbs = new List<ICloudSyncMeta>();
				DateTime serverTime;
				_info.CloudPDBCommonList(null, cmPdbs, out serverTime, out _syncMessage);
				if (cmPdbs.Count == 0)
					return;

				foreach (ICloudSyncMeta m in cmPdbs)
				{
					if (m.IsDeleted)
						continue;

					if (!_info.CloudPDBDownload(m.Id, out _syncMessage))
					{
						continue;
					}

					// The metadata is saved with the new id while the file still sits at the old
					// path, and then the file is moved, so the local copy no longer shares the
					// common item's id.
					string oPdbId = m.Id;
					m.Id = Guid.NewGuid().ToString("N");
					CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(oPdbId), m);

					File.Move(GetFilePath(oPdbId), GetFilePath(m.Id));
				}

				ReloadLocalItems();
			}

			protected override string GetFilePath(string localId)
			{
				return _info._profileMgr.GetPDBFilePath(localId);
			}

			protected override bool LocalRemove(string id)
			{
				return _info._profileMgr.RemoveProductDB(id);
			}

			protected override bool UploadFile(string localId, out ICloudSyncMeta uploaded)
			{
				return _info.CloudPDBUpload(localId, out uploaded, out _syncMessage);
			}

			protected override bool DownloadFile(string localId)
			{
				return _info.CloudPDBDownload(localId, out _syncMessage);
			}

			protected override bool CloudDelete(string id)
			{
				return _info.CloudPDBDelete(id, out _syncMessage);
			}

			protected override bool CloudArchive(string id)
			{
				// not support archive PDB.
				return true;
			}

			#endregion
		}

		public bool CloudPDBCommonList(DateTime? fromTime, IList<ICloudSyncMeta> pdbs, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			pdbs.Clear();
			return _cldApi.GetProfileCommonList(M2ProfileType.ProductDatabase, fromTime, pdbs, out serverTime, out msg);
		}

		public bool CloudPDBList(DateTime? fromTime, IList<ICloudSyncMeta> pdbs, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			pdbs.Clear();
			return _cldApi.GetProfileList(M2ProfileType.ProductDatabase, fromTime, pdbs, out serverTime, out msg);
		}

		public bool CloudPDBInformation(string pdbId, out ICloudSyncMeta pdbSyncMeta, out string msg)
		{
			return _cldApi.GetProfileInformation(M2ProfileType.ProductDatabase, pdbId, out pdbSyncMeta, out msg);
		}

		public bool CloudPDBDownload(string pdbId, out string msg)
		{
			string destFile = _profileMgr.GetPDBFilePath(pdbId);
			return _cldApi.ProfileDownload(pdbId, destFile, out msg);
		}

		/// <summary>
		/// On success, the metadata returned by the server is stored beside the file, so the next
		/// sync compares against the new revision.
		/// </summary>
		public bool CloudPDBUpload(string pdbId, out ICloudSyncMeta meta, out string msg)
		{
			string path = _profileMgr.GetPDBFilePath(pdbId);
			if (!_cldApi.ProfileUpload(pdbId, M2ProfileType.ProductDatabase, path, out meta, out msg))
				return false;

			// save the timestamp into file
			CloudSyncMetaStore.SaveCloudSyncMeta(path, meta);
			return true;
		}

		public bool CloudPDBDelete(string pdbId, out string msg)
		{
			msg = string.Empty;
			return _cldApi.ProfileDelete(pdbId, out msg);
		}

		public bool CloudSyncPDBs(out string msg)
		{
			PDBSyncObj so = new PDBSyncObj(this);
			return so.Sync(out msg);
		}

		public bool CloudSyncPDB(string pdbId)
		{
			PDBSyncObj so = new PDBSyncObj(this);
			return so.Sync(pdbId);
		}

		/// <summary>
		/// Fetches the cloud information for one id and evaluates the upload, download and conflict
		/// rules without moving any file.
		/// </summary>
		public bool CloudIsPDBNeedSync(string pdbId)
		{
			PDBSyncObj so = new PDBSyncObj(this);
			return so.IsNeedSync(pdbId);
		}

		public bool CloudGetPDBShareUri(string pdbId, out string m2AppUri, out string webUrl, out string msg)
		{
			return GetProfileShareUri(pdbId, M2UriAction.AcceptPDBShare, M2ProfileType.ProductDatabase, out m2AppUri, out webUrl, out msg);
		}

		/// <summary>
		/// Returns false with both outputs null when no share token comes back. Otherwise it builds
		/// an app URI with type, token and id, a web accept URL, and a web URL that embeds both
		/// after FormatUriString.
		/// </summary>
		private bool GetProfileShareUri(string profileId, M2UriAction action, string type, out string m2AppUri, out string webUrl, out string msg)
		{
			m2AppUri = null;
			webUrl = null;

			string token = _cldApi.GetProfileShareToken(profileId, out msg);
			if (string.IsNullOrEmpty(token))
				return false;

			M2UriScheme uri = new M2UriScheme(action);
			uri["type"] = type;
			uri["token"] = token;
			uri["id"] = profileId;
			m2AppUri = uri.ToString();

			string webAcceptUrl = _cldApi.Urls.ProfileAcceptShareWeb + "?type=" + FormatUriString(type) + "&id=" + profileId + "&token=" + token;

			// For example, an embedded value "a=b&c" becomes "a%3Db%26c", so its own query
			// characters do not split the outer query string.
			webUrl = _cldApi.Urls.OpenM2Url + "?m2Url=" + FormatUriString(m2AppUri) + "&webUrl=" + FormatUriString(webAcceptUrl);
			return true;
		}

		public bool CloudAcceptPDBShare(string pdbId, string token, out string msg)
		{
			return _cldApi.AcceptProfileShare(M2ProfileType.ProductDatabase, pdbId, token, out msg);
		}

		public bool CloudAcceptSyncPDBShare(M2UriScheme uri, out string msg)
		{
			msg = string.Empty;
			if (uri == null || uri.Action != M2UriAction.AcceptPDBShare)
				return false;

			return CloudAcceptPDBShare(uri["id"], uri["token"], out msg)
				&& CloudSyncPDB(uri["id"]);
		}

		public bool ConvertMdbFile(string mdbFile, string destPdb, out string msg)
		{
			return _cldApi.ConvertMdbFile(mdbFile, destPdb, out msg);
		}

		public bool CloudM2CloudPDBQuery(IList<ProductTexter> prods, string source, string para, string terms, int pageSize, int pageIndex, out int? total, out string msg)
		{
			msg = string.Empty;
			return _cldApi.CloudPDBQuery(prods, source, para, terms, pageSize, pageIndex, out total, out msg);
		}

		#endregion

		#endregion

		#region Print Template

		public bool CloudPrintTemplateList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			prts.Clear();
			return _cldApi.GetProfileList(M2ProfileType.PrintTemplate, fromTime, prts, out serverTime, out msg);
		}

		public bool CloudPrintTemplateCommonList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			prts.Clear();
			return _cldApi.GetProfileCommonList(M2ProfileType.PrintTemplate, fromTime, prts, out serverTime, out msg);
		}

		public bool CloudPrintTemplateInformation(string prtId, out ICloudSyncMeta formSyncMeta, out string msg)
		{
			return _cldApi.GetProfileInformation(M2ProfileType.PrintTemplate, prtId, out formSyncMeta, out msg);
		}

		public bool CloudPrintTemplateDownload(string prtId, out string msg)
		{
			string destFile = _profileMgr.GetPrintTemplateFilePath(prtId);
			return _cldApi.ProfileDownload(prtId, destFile, out msg);
		}

		#region Print Template Sync

		/// <summary>
		/// Read-only and full-list like bids: LastSyncTime is always null, and nothing is uploaded.
		/// </summary>
		private class PrintTemplateSyncObj : CloudSyncObj
		{
			public PrintTemplateSyncObj(M2ClientInfo info)
				: base(info, M2SyncType.PrintTemplate, true) { }

			#region Sync Impl

			protected override DateTime? LastSyncTime
			{
				get { return null; }
				set { }
			}

			/// <summary>
			/// Same merge as for bids: common templates first, then the user's templates, collected
			/// separately because each list call clears its argument.
			/// </summary>
			protected override bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime)
			{
				if (!_info.CloudPrintTemplateCommonList(fromTime, lst, out serverTime, out _syncMessage))
					return false;

				List<ICloudSyncMeta> ls = new List<ICloudSyncMeta>();
				if (!_info.CloudPrintTemplateList(fromTime, ls, out serverTime, out _syncMessage))
					return false;

				foreach (ICloudSyncMeta m in ls)
					lst.Add(m);

				return true;
			}

			protected override bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo)
			{
				return _info.CloudPrintTemplateInformation(id, out cloudInfo, out _syncMessage);
			}

			protected override IEnumerable<ICloudSyncMeta> LocalItems
			{
				get
				{
					foreach (var m in _info.ProfileMgr.PrintTemplates)
						yield return m.CloudSyncMeta;
				}
			}

			protected override ICloudSyncMeta GetLocalItem(string id)
			{
				var m = _info.ProfileMgr.GetPrintTemplate(id);
				return m == null ? null : m.CloudSyncMeta;
			}

			protected override void ReloadLocalItems()
			{
				_info._profileMgr.ReloadPrintTemplates();
			}

			protected override void OnSyncBegin()
			{

			}

			protected override void OnSyncEnd()
			{

			}

			protected override string GetFilePath(string localId)
			{
				return _info._profileMgr.GetPrintTemplateFilePath(localId);
			}

			protected override bool LocalRemove(string id)
			{
				return _info._profileMgr.RemovePrintTemplate(id);
			}

			protected override bool UploadFile(string localId, out ICloudSyncMeta uploaded)
			{
				uploaded = null;
				return false;
			}

			protected override bool DownloadFile(string localId)
			{
				return _info.CloudPrintTemplateDownload(localId, out _syncMessage);
			}

			protected override bool CloudDelete(string id)
			{
				// it should not go here.
				LogCldClient.LogError("CloudDelete called during print template sync.");
				return false;
			}

			protected override bool CloudArchive(string id)
			{
				// it should not go here.
				LogCldClient.LogError("CloudArchive called during print template sync.");
				return false;
			}

			#endregion
		}

		public bool CloudSyncPrintTemplates(out string msg)
		{
			PrintTemplateSyncObj so = new PrintTemplateSyncObj(this);
			return so.Sync(out msg);
		}

		public bool CloudSyncPrintTemplate(string formId)
		{
			PrintTemplateSyncObj so = new PrintTemplateSyncObj(this);
			return so.Sync(formId);
		}

		#endregion

		public bool CloudAcceptPrintTemplateShare(string prtId, string token, out string msg)
		{
			return _cldApi.AcceptProfileShare(M2ProfileType.PrintTemplate, prtId, token, out msg);
		}

		public bool CloudAcceptSyncPrintTemplateShare(M2UriScheme uri, out string msg)
		{
			msg = string.Empty;
			if (uri == null || uri.Action != M2UriAction.AcceptPrintTemplateShare)
				return false;

			return CloudAcceptPrintTemplateShare(uri["id"], uri["token"], out msg)
				&& CloudSyncPrintTemplate(uri["id"]);
		}

		#endregion

		#endregion

		#region Project

		#region Cloud Project List

		public bool CloudProjectList(DateTime? fromTime, IList<ICloudSyncMeta> prjs, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			prjs.Clear();
			return _cldApi.GetProjectList(fromTime, prjs, out serverTime, out msg);
		}

		public bool CloudProjectInformation(string prjId, out ICloudSyncMeta prjSyncMeta, out string msg)
		{
			return _cldApi.GetProjectInformation(prjId, out prjSyncMeta, out msg);
		}

		/// <summary>
		/// An empty path falls back to the project manager's file path for the id; project sync
		/// passes null for both token and path.
		/// </summary>
		public bool CloudProjectDownload(string prjId, string token, string path, out string msg)
		{
			if(string.IsNullOrEmpty(path))
				path = _projectMgr.GetProjectFilePath(prjId);
			return _cldApi.ProjectDownload(prjId, token, path, out msg);
		}

		/// <summary>
		/// Same path fallback as the download; the returned metadata is stored beside the uploaded
		/// file.
		/// </summary>
		public bool CloudProjectUpload(string prjId, string token, string path, out ICloudSyncMeta meta, out string msg)
		{
			if (string.IsNullOrEmpty(path))
				path = _projectMgr.GetProjectFilePath(prjId);
			if(!_cldApi.ProjectUpload(prjId, token, path, out meta, out msg))
				return false;

			// save the timestamp into file
			CloudSyncMetaStore.SaveCloudSyncMeta(path, meta);
			return true;
		}

		public bool CloudProjectDelete(string prjId, out string msg)
		{
			msg = string.Empty;
			return _cldApi.ProjectDelete(prjId, out msg);
		}

		public bool CloudProjectArchive(string prjId, out string msg)
		{
			msg = string.Empty;
			return _cldApi.ProjectArchive(prjId, out msg);
		}

		#region Project Sync

		/// <summary>
		/// Projects sync both ways with the project manager's persisted LastSyncTime, can be
		/// deleted and archived on the cloud, and suppress the projects-changed event until the end
		/// of a run.
		/// </summary>
		private class PrjSyncObj : CloudSyncObj
		{
			public PrjSyncObj(M2ClientInfo info)
				: base(info, M2SyncType.Project, false) { }

			#region Sync Impl

			protected override DateTime? LastSyncTime
			{
				get { return _info.ProjectMgr.LastSyncTime; }
				set { _info.ProjectMgr.LastSyncTime = value; }
			}

			protected override bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime)
			{
				return _info.CloudProjectList(fromTime, lst, out serverTime, out _syncMessage);
			}

			protected override bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo)
			{
				return _info.CloudProjectInformation(id, out cloudInfo, out _syncMessage);
			}

			protected override IEnumerable<ICloudSyncMeta> LocalItems
			{
				get
				{
					foreach (var m in _info.ProjectMgr.Projects)
						yield return m.CloudSyncMeta;
				}
			}

			protected override ICloudSyncMeta GetLocalItem(string id)
			{
				var m = _info.ProjectMgr.GetProject(id);
				return m == null ? null : m.CloudSyncMeta;
			}

			protected override void ReloadLocalItems()
			{
				_info._projectMgr.ReloadProjects();
			}

			protected override void OnSyncBegin()
			{
				_info._projectMgr.ProjectsChangedEventEnabled = false;
			}

			protected override void OnSyncEnd()
			{
				_info._projectMgr.ProjectsChangedEventEnabled = true;
				_info._projectMgr.OnProjectsChanged();
			}

			protected override string GetFilePath(string localId)
			{
				return _info._projectMgr.GetProjectFilePath(localId);
			}

			protected override bool LocalRemove(string id)
			{
				return _info._projectMgr.RemoveProject(id);
			}

			protected override bool UploadFile(string localId, out ICloudSyncMeta uploaded)
			{
				return _info.CloudProjectUpload(localId, null, null, out uploaded, out _syncMessage);
			}

			protected override bool DownloadFile(string localId)
			{
				return _info.CloudProjectDownload(localId, null, null, out _syncMessage);
			}

			protected override bool CloudDelete(string id)
			{
				return _info.CloudProjectDelete(id, out _syncMessage);
			}

			protected override bool CloudArchive(string id)
			{
				return _info.CloudProjectArchive(id, out _syncMessage);
			}

			#endregion
		}

		/// <summary>
		/// Tags and folder maps are synced before the projects, and their outcome does not affect
		/// the result.
		/// </summary>
		public bool CloudSyncProjects(out string msg)
		{
			CloudSyncProjectTags();
			PrjSyncObj so = new PrjSyncObj(this);
			return so.Sync(out msg);
		}

		public bool CloudSyncProject(string prjId)
		{
			PrjSyncObj so = new PrjSyncObj(this);
			return so.Sync(prjId);
		}

		public bool CloudIsProjectNeedSync(string prjId)
		{
			PrjSyncObj so = new PrjSyncObj(this);
			return so.IsNeedSync(prjId);
		}

		#endregion
		#endregion

		/// <summary>
		/// Built like GetProfileShareUri, but with no type parameter and with the project accept
		/// page as the web target.
		/// </summary>
		public bool CloudGetProjectShareUri(string prjId, out string m2AppUri, out string webUrl, out string msg)
		{
			m2AppUri = null;
			webUrl = null;

			string token = _cldApi.GetProjectShareToken(prjId, out msg);
			if (string.IsNullOrEmpty(token))
				return false;

			M2UriScheme uri = new M2UriScheme(M2UriAction.AcceptProjectShare);
			uri["token"] = token;
			uri["id"] = prjId;
			m2AppUri = uri.ToString();

			string webAcceptUrl = _cldApi.Urls.ProjectAcceptShareWeb + "?id=" + prjId + "&token=" + token;

			webUrl = _cldApi.Urls.OpenM2Url + "?m2Url=" + FormatUriString(m2AppUri) + "&webUrl=" + FormatUriString(webAcceptUrl);
			return true;
		}

		/// <summary>
		/// Percent-encodes only &amp;, ?, =, : and space; a '%' already in the input is left as it
		/// is, and null or empty input is returned unchanged.
		/// </summary>
		private static string FormatUriString(string str)
		{
			if (string.IsNullOrEmpty(str))
				return str;

			return str.Replace("&", "%26")
				.Replace("?", "%3F")
				.Replace("=", "%3D")
				.Replace(":", "%3A")
				.Replace(" ", "%20");
		}

		public bool CloudAcceptProjectShare(string prjId, string token, out string msg)
		{
			return _cldApi.AcceptProjectShare(prjId, token, out msg);
		}

		public bool CloudAcceptSyncProjectShare(M2UriScheme uri, out string msg)
		{
			msg = string.Empty;
			if (uri == null || uri.Action != M2UriAction.AcceptProjectShare)
				return false;

			return CloudAcceptProjectShare(uri["id"], uri["token"], out msg)
				&& CloudSyncProject(uri["id"]);
		}

		public bool CloudGetWebViewerUrl(string prjId, out string url, out string msg, WebViewerOptions options)
		{
			return _cldApi.GetWebViewerUrl(prjId, options, out url, out msg);
		}

		public void CloudSyncProjectTags()
		{
			_tagMgr.SyncTagsAndMaps(_cldApi);
		}
		#endregion

		#region Project Settings

		public bool CloudSettingList(DateTime? fromTime, IList<ICloudSyncMeta> settings, out DateTime serverTime, out string msg)
		{
			msg = string.Empty;
			settings.Clear();
			return _cldApi.GetProfileList(M2ProfileType.M2Setting, fromTime, settings, out serverTime, out msg);
		}

		public bool CloudSettingInformation(string settingId, out ICloudSyncMeta settingMeta, out string msg)
		{
			return _cldApi.GetProfileInformation(M2ProfileType.M2Setting, settingId, out settingMeta, out msg);
		}

		public bool CloudSettingDownload(string settingId, out string msg)
		{
			string destFile = _profileMgr.GetSettingPath(settingId);
			return _cldApi.ProfileDownload(settingId, destFile, out msg);
		}

		public bool CloudSettingUpload(string settingId, out ICloudSyncMeta settingMeta, out string msg)
		{
			string path = _profileMgr.GetSettingPath(settingId);
			if (!_cldApi.ProfileUpload(settingId, M2ProfileType.M2Setting, path, out settingMeta, out msg))
				return false;

			// the file must exist just being created in _cldApi.ProfileUpload.
			CloudSyncMetaStore.SaveCloudSyncMeta(path, settingMeta);

			return true;
		}

		#region Settings Sync

		/// <summary>
		/// In a normal sync, settings are only downloaded: upload and conflict are switched off,
		/// and the delete, archive and local-remove hooks do nothing and report success. Local
		/// items come from LoadSettingMeta and are cached until ReloadLocalItems.
		/// </summary>
		private class SettingSyncObj : CloudSyncObj
		{
			private IList<ICloudSyncMeta> _localItems;
			public SettingSyncObj(M2ClientInfo info)
				: base(info, M2SyncType.Setting, true)
			{
				_info = info;
			}

			/// <summary>
			/// A missing local item downloads; otherwise any difference in revision, owner, creator
			/// or modifier triggers a download. For example, local and cloud both at revision 3
			/// with the same owner and creator but different modifiers still download.
			/// </summary>
			protected override bool IsDownload
			{
				get
				{
					// not performing download when login as other user;
					if (HasWriteAccessOnCloud)
						return false;

					// cloud has no data or deleted
					if (_cloud == null || _cloud.IsDeleted || _cloud.IsArchived)
						return false;

					// local has no data
					if (_local == null)
						return true;

					// if rev, owner and creator are different, then do download
					return !(_local.Revision == _cloud.Revision
						&& _local.Owner == _cloud.Owner
						&& _local.Creator == _cloud.Creator)
						|| _local.Modifier != _cloud.Modifier;
				}
			}

			protected override bool IsUpload
			{
				get { return false; }
			}

			protected override bool IsConflict
			{
				// we don't support resolve conflict.
				get { return false; }
			}

			/// <summary>
			/// Unlike the base rule, a setting missing from the cloud is not removed; only a local
			/// deletion matched by an absent or deleted cloud item counts, and LocalRemove then
			/// does nothing.
			/// </summary>
			protected override bool IsLocalRemove
			{
				get
				{
					if (_local != null && _local.IsDeleted && (_cloud == null || _cloud.IsDeleted))
						return true;

					return false;
				}
			}

			/// <summary>
			/// A setting that exists only locally is claimed by the signed-in user. Unless it is
			/// already writable, created by that user and owned by that user, it is made writable
			/// with creator and owner set to the current id and saved. The base update then returns
			/// at once, because there is no cloud item.
			/// </summary>
			protected override void UpdateLocalMeta()
			{
				if (_local != null && _cloud == null)
				{
					if (!(!_local.IsReadOnly && _local.Creator == _info.M2Id)
						|| _local.Owner != _info.M2Id)
					{
						_local.IsReadOnly = false;
						_local.Creator = _info.M2Id;
						_local.Owner = _info.M2Id;

						CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(_local.Id), _local);
					}
				}

				base.UpdateLocalMeta();
			}

			#region Sync Impl

			protected override DateTime? LastSyncTime
			{
				get { return null; }
				set { }
			}

			protected override bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime)
			{
				return _info.CloudSettingList(fromTime, lst, out serverTime, out _syncMessage);
			}

			protected override bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo)
			{
				return _info.CloudSettingInformation(id, out cloudInfo, out _syncMessage);
			}

			/// <summary>
			/// Cached on first use and replaced only by ReloadLocalItems.
			/// </summary>
			protected override IEnumerable<ICloudSyncMeta> LocalItems
			{
				get
				{
					if (_localItems == null)
						_localItems = _info.ProfileMgr.LoadSettingMeta();

					return _localItems;
				}
			}

			protected override ICloudSyncMeta GetLocalItem(string id)
			{
				foreach (ICloudSyncMeta m in LocalItems)
					if (m.Id == id)
						return m;

				return null;
			}

			protected override void ReloadLocalItems()
			{
				_localItems = _info.ProfileMgr.LoadSettingMeta();
			}

			protected override void OnSyncBegin()
			{

			}

			protected override void OnSyncEnd()
			{

			}

			protected override string GetFilePath(string localId)
			{
				return ((M2ProfileMgr)_info.ProfileMgr).GetSettingPath(localId);
			}

			protected override bool LocalRemove(string id)
			{
				// removal is satisfied.
				return true;
			}

			protected override bool UploadFile(string localId, out ICloudSyncMeta uploaded)
			{
				return _info.CloudSettingUpload(localId, out uploaded, out _syncMessage);
			}

			protected override bool DownloadFile(string localId)
			{
				return _info.CloudSettingDownload(localId, out _syncMessage);
			}

			protected override bool CloudDelete(string id)
			{
				// deletion is satisfied.
				return true;
			}

			protected override bool CloudArchive(string id)
			{
				// archive is satisfied.
				return true;
			}

			#endregion
		}

		/// <summary>
		/// Downloads every setting the cloud lists, whatever its revision, and counts successful
		/// downloads; nothing is uploaded.
		/// </summary>
		private class SettingDownloader : SettingSyncObj
		{
			private int _cntDownloaded = 0;
			public SettingDownloader(M2ClientInfo info)
				: base(info)
			{ }

			public int DownloadedCount { get { return _cntDownloaded; } }

			protected override bool IsDownload
			{
				get
				{
					return _cloud != null;
				}
			}

			protected override bool IsUpload
			{
				get { return false; }
			}

			protected override bool IsConflict
			{
				// we don't support resolve conflict.
				get { return false; }
			}

			protected override bool Download()
			{
				if (base.Download())
				{
					_cntDownloaded++;
					return true;
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Uploads every local setting and counts successes; this IsUpload replaces the base rule,
		/// so the read-only check there does not apply.
		/// </summary>
		private class SettingUploader : SettingSyncObj
		{
			private int _cntUploaded = 0;
			public SettingUploader(M2ClientInfo info)
				: base(info)
			{ }

			public int UploadedCount { get { return _cntUploaded; } }

			protected override bool IsDownload
			{
				get { return false; }
			}

			protected override bool IsUpload
			{
				get
				{
					return _local != null;
				}
			}

			protected override bool IsConflict
			{
				// we don't support resolve conflict.
				get { return false; }
			}

			protected override bool Upload()
			{
				if (base.Upload())
				{
					_cntUploaded++;
					return true;
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Plug-in settings are reloaded from disk only after a fully successful sync.
		/// </summary>
		public bool CloudSyncSettings(out string msg)
		{
			SettingSyncObj so = new SettingSyncObj(this);
			bool rtn = so.Sync(out msg);
			if(rtn)
				// Load all saved plug-in settings.
				ProfileMgr.LoadSettings();

			return rtn;
		}

		/// <summary>
		/// Success means at least one file was downloaded; the sync result itself only supplies
		/// msg.
		/// </summary>
		public bool CloudDownloadSettings(out string msg)
		{
			SettingDownloader so = new SettingDownloader(this);
			bool rtn = so.Sync(out msg);
			if (so.DownloadedCount == 0)
				return false;

			// Load all saved plug-in settings.
			ProfileMgr.LoadSettings();
			return true;
		}

		/// <summary>
		/// Settings are saved to disk first so the uploader sees current files; success means at
		/// least one upload.
		/// </summary>
		public bool CloudUploadSettings(out string msg)
		{
			// Save all plug-in setting
			ProfileMgr.SaveSettings();

			SettingUploader so = new SettingUploader(this);
			bool rtn = so.Sync(out msg);
			return so.UploadedCount > 0;
		}

		#endregion

		#endregion

		#region Logs and Usage

		/// <summary>
		/// Uploads the top-level .log files of logFolder, oldest first, moving each uploaded file
		/// into SyncedLog; empty files are deleted instead. Errors on one file are logged and the
		/// next file is tried, and the method returns true whenever the URL refresh succeeded.
		/// </summary>
		public bool CloudUploadLogs(string logFolder, int? timeOut = null)
		{
			if (!_cldApi.UpdateUrls(Cookies, timeOut))
				return false;

			try
			{
				string syncedFolder = Path.Combine(logFolder, "SyncedLog");
				if (!Directory.Exists(syncedFolder))
					Directory.CreateDirectory(syncedFolder);

				string uploadMsg = string.Empty;
				DirectoryInfo dir = Directory.CreateDirectory(logFolder);
				List<FileInfo> files = new List<FileInfo>(dir.GetFiles(string.Format("*{0}", ".log"), SearchOption.TopDirectoryOnly));
				files.Sort(CompareFileInfoCreateTime);

				// The loop stops one short of the end, so the newest file by creation time is
				// neither uploaded nor deleted: with files a, b and c sorted by creation time,
				// only a and b are handled.
				for (int i = 0; i < files.Count - 1; i++)
				{
					FileInfo fi = files[i];
					try
					{
						if (fi.Length == 0)
						{
							try { File.Delete(fi.FullName); }
							catch { }
							continue;
						}

						// A name already present in SyncedLog means the file was uploaded before,
						// so the copy in logFolder is just deleted; a failed upload leaves the
						// file for a later call.
						string syncedPath = Path.Combine(syncedFolder, fi.Name);
						if (File.Exists(syncedPath))
						{
							try { File.Delete(fi.FullName); }
							catch { }
						}
						else if (_cldApi.LogUpload(fi.FullName, out uploadMsg))
						{
							try { File.Move(fi.FullName, syncedPath); }
							catch { }
						}
					}
					catch (Exception e)
					{
						LogCldClient.LogError(e);
					}
				}

				DeleteOldSyncLog(syncedFolder);
			}
			catch (Exception e)
			{
				LogCldClient.LogError(e);
			}

			return true;
		}

		/// <summary>
		/// Deletes synced logs last written more than 30 days before now in UTC: a file written 31
		/// days ago is removed, one written 29 days ago stays. Every error is swallowed.
		/// </summary>
		private static void DeleteOldSyncLog(string path)
		{
			try
			{
				DirectoryInfo dir = new DirectoryInfo(path);
				List<FileInfo> files = new List<FileInfo>(dir.GetFiles("*.log", SearchOption.TopDirectoryOnly));
				DateTime now = DateTime.UtcNow;
				TimeSpan keepTime = new TimeSpan(30, 0, 0, 0);
				foreach (FileInfo fi in files)
				{
					TimeSpan age = now - fi.LastWriteTimeUtc;
					if (age > keepTime)
					{
						try { fi.Delete(); }
						catch { }
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns false without a request when there are no stats; the stats are reset only after
		/// the upload succeeds, so a failed upload keeps them for the next try.
		/// </summary>
		public bool CloudUploadUsageStat(int? timeOut = null)
		{
			if (ProfileMgr.UsageStats.IsEmpty)
				return false;

			string path = ProfileMgr.UsageStatPath;
			string msg;
			if (!_cldApi.UsageStatUpload(path, out msg))
				return false;

			ProfileMgr.UsageStats.Reset();
			return true;
		}

		/// <summary>
		/// Orders by local creation time, oldest first; CloudUploadLogs sorts with it before
		/// uploading.
		/// </summary>
		public static int CompareFileInfoCreateTime(FileInfo lhs, FileInfo rhs)
		{
			if (lhs.CreationTime < rhs.CreationTime)
				return -1;
			if (lhs.CreationTime > rhs.CreationTime)
				return 1;
			return 0;
		}

		/// <summary>
		/// Gives the same ordering as CompareFileInfoCreateTime.
		/// </summary>
		public static int FileInfoCompareTime(FileInfo lhs, FileInfo rhs)
		{
			if (lhs.CreationTime > rhs.CreationTime)
				return 1;
			if (lhs.CreationTime < rhs.CreationTime)
				return -1;
			return 0;
		}

		#endregion

		#region IXmlable

		/// <summary>
		/// The id goes through SetM2Id, so the managers are pointed at its folders during
		/// deserialization.
		/// </summary>
		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetM2Id(XmlToolkit.GetAttribute(xmlEle, "m2Id"));
			_password = XmlToolkit.GetAttribute(xmlEle, "password");
			XmlToolkit.FromChildElementDictString(xmlEle, cnt, "userLicInfos", _dictLicInfo, false);
		}

		/// <summary>
		/// Writes the normalized id, the password and the license creation-time map; SaveClientInfo
		/// saves the MD5 map separately.
		/// </summary>
		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "m2Id", M2Id);
			XmlToolkit.SetAttribute(xmlEle, "password", _password);
			XmlToolkit.ToChildElementDictString(xmlEle, cnt, "userLicInfos", _dictLicInfo);
		}

		#endregion

		#region Misc

		public IList<M2CloudSpecifyUrl> CloudSpecifyUrls
		{
			get { return _cldApi.Urls.CloudSpecifyUrls; }
		}

		/// <summary>
		/// The message from the request is discarded.
		/// </summary>
		public string CloudGetSpecifyUrlValue(M2CloudSpecifyUrl specifyObj, string id)
		{
			string msg = string.Empty;
			return _cldApi.GetSpecifyUrlValue(specifyObj.PartialUrl, id, specifyObj.IsAutoLogin, out msg);
		}

		public bool CloudPostUserSurvey(string jsonData, out string msg)
		{
			msg = string.Empty;
			return _cldApi.PostUserSurvey(jsonData, out msg);
		}

		#endregion

		#region Cloud Sync Base

		/// <summary>
		/// Subclasses supply where items live and how they move, and Sync, Sync(id) and IsNeedSync
		/// decide the action for each item. _cloud and _local hold the pair being processed and are
		/// read by the decision properties, so one object handles one pair at a time.
		/// </summary>
		internal abstract class CloudSyncObj
		{
			protected M2ClientInfo _info;
			protected M2SyncType _sycnType;
			/// <summary>
			/// Marks kinds that only flow from cloud to client: no uploads, conflicts or cloud
			/// deletes, and local items absent from the cloud are removed.
			/// </summary>
			protected bool _localReadonly;
			/// <summary>
			/// Written by the subclass hooks through their out arguments, and copied into msg when
			/// an item fails or the cloud list cannot be fetched.
			/// </summary>
			protected string _syncMessage;
			protected ICloudSyncMeta _cloud;
			protected ICloudSyncMeta _local;

			protected abstract DateTime? LastSyncTime { get; set; }
			protected abstract bool GetCloudItems(DateTime? fromTime, IList<ICloudSyncMeta> lst, out DateTime serverTime);
			protected abstract bool GetCloudInformation(string id, out ICloudSyncMeta cloudInfo);
			protected abstract IEnumerable<ICloudSyncMeta> LocalItems { get; }
			protected abstract ICloudSyncMeta GetLocalItem(string id);
			protected abstract void ReloadLocalItems();
			protected abstract void OnSyncBegin();
			protected abstract void OnSyncEnd();
			protected abstract string GetFilePath(string id);
			protected abstract bool LocalRemove(string id);
			protected abstract bool UploadFile(string localId, out ICloudSyncMeta uploaded);
			protected abstract bool DownloadFile(string localId);
			protected abstract bool CloudDelete(string id);
			protected abstract bool CloudArchive(string id);

			protected CloudSyncObj(M2ClientInfo info, M2SyncType type, bool localReadonly)
			{
				_info = info;
				_sycnType = type;
				_localReadonly = localReadonly;
			}

			/// <summary>
			/// One full pass: fetch cloud items changed since LastSyncTime, pair them with local
			/// items, process the pairs newest first, then reload local data and renumber
			/// conflicts. The API's MessageToken is set to the sync type for the run and restored
			/// afterwards, even on exceptions.
			/// </summary>
			public virtual bool Sync(out string msg)
			{
				msg = string.Empty;
				if (!_info.OnCloudSyncing(_sycnType))
					return false;

				object oldToken = _info._cldApi.MessageToken;
				_info._cldApi.MessageToken = _sycnType;
				try
				{
					IList<ICloudSyncMeta> cloudItems = new List<ICloudSyncMeta>();
					DateTime serverTime;
					if (!GetCloudItems(LastSyncTime, cloudItems, out serverTime))
					{
						msg = _syncMessage;
						return false;
					}

					// pair cloud and local items by id
					Dictionary<string, KeyValuePair<ICloudSyncMeta, ICloudSyncMeta>> pairs = new Dictionary<string, KeyValuePair<ICloudSyncMeta, ICloudSyncMeta>>();
					// Every listed cloud item is paired with the local item of the same id, or
					// with null.
					foreach (ICloudSyncMeta cloud in cloudItems)
					{
						ICloudSyncMeta local = GetLocalItem(cloud.Id);
						pairs[cloud.Id] = new KeyValuePair<ICloudSyncMeta, ICloudSyncMeta>(cloud, local);
					}

					foreach (ICloudSyncMeta local in LocalItems)
					{
						// In a two-way sync, a local item with nothing pending (not modified, not
						// needing update, not deleted or archived) keeps only the pairing from the
						// cloud list; read-only kinds pair every local item, so items the cloud no
						// longer lists are found.
						if (!_localReadonly && !local.IsModified && !local.NeedUpdate && !local.IsDeleted && !local.IsArchived)
							continue;

						KeyValuePair<ICloudSyncMeta, ICloudSyncMeta> pair;
						pairs.TryGetValue(local.Id, out pair);
						ICloudSyncMeta cloud = pair.Key;
						// A pending local item missing from the incremental list, uploaded at
						// least once (revision not 0) and not a conflict copy, has its cloud state
						// fetched by id; an example is a modified item at revision 4 that is
						// unchanged on the server since the last sync.
						if (cloud == null && local.Revision != 0 && string.IsNullOrEmpty(local.ConflictedCloudId))
							GetCloudInformation(local.Id, out cloud);

						pairs[local.Id] = new KeyValuePair<ICloudSyncMeta, ICloudSyncMeta>(cloud, local);
					}

					bool rtn = true;
					bool anySynced = false;
					int index = 0;
					int total = pairs.Count;
					try
					{
						OnSyncBegin();

						List<KeyValuePair<ICloudSyncMeta, ICloudSyncMeta>> sorted = new List<KeyValuePair<ICloudSyncMeta, ICloudSyncMeta>>(pairs.Values);
						sorted.Sort(CompareModifiedTimeDesc);

						foreach (KeyValuePair<ICloudSyncMeta, ICloudSyncMeta> pair in sorted)
						{
							// A cancel returns false at once; the finally block still reloads,
							// renumbers conflicts and calls OnSyncEnd, and LastSyncTime is not
							// advanced because index is below total.
							if (!_info.OnCloudSyncing(index, total))
								return false;

							_cloud = pair.Key;
							_local = pair.Value;
							// A failed item marks the run as failed, but the loop goes on; msg
							// keeps the latest non-empty message.
							if (!ProcessItem())
							{
								if (!string.IsNullOrEmpty(_syncMessage))
									msg = _syncMessage;
								rtn = false;
							}
							else
								anySynced = true;

							index++;
						}
					}
					catch (Exception)
					{
						rtn = false;
					}
					finally
					{
						ReloadLocalItems();
						SetConflictIndex(LocalItems);

						// LastSyncTime moves to the server time only when every pair was visited,
						// none failed and at least one succeeded: with three pairs all succeeding,
						// index reaches 3 and equals total. A run with no pairs leaves it
						// unchanged.
						if (rtn && anySynced && total == index)
							LastSyncTime = serverTime;

						OnSyncEnd();
					}

					return rtn;
				}
				finally
				{
					_info._cldApi.MessageToken = oldToken;
				}
			}

			/// <summary>
			/// Each pair's key time is the later non-minimum ModifiedTime of its two sides, and
			/// larger times sort first: cloud 10:00 and local 11:00 gives 11:00, which sorts ahead
			/// of a pair whose only time is 10:30.
			/// </summary>
			private static int CompareModifiedTimeDesc(KeyValuePair<ICloudSyncMeta, ICloudSyncMeta> lhs, KeyValuePair<ICloudSyncMeta, ICloudSyncMeta> rhs)
			{
				DateTime lhsTime = DateTime.MinValue;
				SetModifiedTime(ref lhsTime, lhs.Key);
				SetModifiedTime(ref lhsTime, lhs.Value);

				DateTime rhsTime = DateTime.MinValue;
				SetModifiedTime(ref rhsTime, rhs.Key);
				SetModifiedTime(ref rhsTime, rhs.Value);

				if (lhsTime < rhsTime)
					return 1;
				if (lhsTime > rhsTime)
					return -1;
				return 0;
			}

			/// <summary>
			/// Raises dt to mt's time when that time is set and later; null metadata or
			/// DateTime.MinValue leaves dt alone.
			/// </summary>
			private static void SetModifiedTime(ref DateTime dt, ICloudSyncMeta mt)
			{
				if (mt == null || mt.ModifiedTime == DateTime.MinValue || mt.ModifiedTime <= dt)
					return;

				dt = mt.ModifiedTime;
			}

			/// <summary>
			/// Processes one item by id, fetching its cloud state directly. It skips the type-level
			/// cancel check, the MessageToken change and the LastSyncTime update, and returns false
			/// when neither side exists.
			/// </summary>
			public virtual bool Sync(string id)
			{
				ICloudSyncMeta local = GetLocalItem(id);
				ICloudSyncMeta cloud;
				GetCloudInformation(id, out cloud);
				if (local == null && cloud == null)
					return false;

				try
				{
					OnSyncBegin();
					_cloud = cloud;
					_local = local;
					return ProcessItem();
				}
				finally
				{
					ReloadLocalItems();
					SetConflictIndex(LocalItems);
					OnSyncEnd();
				}
			}

			/// <summary>
			/// Evaluates the decision properties for one id without OnSyncBegin or any file change,
			/// but leaves _cloud and _local set.
			/// </summary>
			public virtual bool IsNeedSync(string id)
			{
				ICloudSyncMeta local = GetLocalItem(id);
				ICloudSyncMeta cloud;
				GetCloudInformation(id, out cloud);
				if (local == null && cloud == null)
					return false;

				_cloud = cloud;
				_local = local;
				return IsDownload || IsUpload || IsConflict;
			}

			/// <summary>
			/// The order of checks matters: upload beats download, and both beat conflict handling.
			/// Only an item needing none of these is checked for removal, and then for metadata
			/// updates, delete and archive propagation, and cleanup. A cancel from the name event
			/// returns false.
			/// </summary>
			protected virtual bool ProcessItem()
			{
				if (_local == null && _cloud == null)
					return true;

				if (!_info.OnCloudSyncing(_local == null ? _cloud.Name : _local.Name))
					return false;

				if (IsUpload)
					return Upload();

				if (IsDownload)
					return Download();

				if (IsConflict)
					return DealConflict();

				if (IsLocalRemove)
					return LocalRemove(_local.Id);

				UpdateLocalMeta();
				CloudDeleteArchive();
				LocalCleanUp();
				return true;
			}

			/// <summary>
			/// True when there is no cloud item, the item is not read-only, or it has no owner;
			/// false when no one is signed in; otherwise true only if owner and id match after
			/// trimming, ignoring case.
			/// </summary>
			protected bool HasWriteAccessOnCloud
			{
				get
				{
					if (_cloud == null || !_cloud.IsReadOnly)
						return true;

					string owner = _cloud.Owner;
					if (string.IsNullOrEmpty(owner))
						return true;

					string m2Id = _info.M2Id;
					if (string.IsNullOrEmpty(m2Id))
						return false;

					return string.Compare(owner.Trim(), m2Id.Trim(), true) == 0;
				}
			}

			/// <summary>
			/// Local-only items upload directly. When both sides exist, a modified local item
			/// uploads if its revision is not behind the cloud's and the user may write: local 5
			/// against cloud 5 uploads, but against cloud 6 it does not, and IsConflict takes over.
			/// </summary>
			protected virtual bool IsUpload
			{
				get
				{
					if (_localReadonly)
						return false;

					if (_local == null || !string.IsNullOrEmpty(_local.ConflictedCloudId) || _local.IsDeleted)
						return false;

					if (_cloud == null)
						return true;

					if (_local.Revision >= _cloud.Revision && !_local.IsDeleted && _local.IsModified)
						return HasWriteAccessOnCloud;

					return false;
				}
			}

			/// <summary>
			/// The uploaded metadata updates the in-memory cloud entry, when there is one, and the
			/// local entry; the local entry's pending flags are cleared before it is saved beside
			/// the file.
			/// </summary>
			protected virtual bool Upload()
			{
				ICloudSyncMeta uploaded = null;
				if (!UploadFile(_local.Id, out uploaded))
					return false;

				CopyMetaFromCloud(_cloud, uploaded);

				_local.SyncedTime = DateTime.UtcNow;
				_local.Revision = uploaded.Revision;
				_local.FileLength = uploaded.FileLength;
				_local.IsArchived = uploaded.IsArchived;
				_local.IsDeleted = uploaded.IsDeleted;
				_local.IsModified = false;
				_local.NeedUpdate = false;
				CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(_local.Id), _local);
				return true;
			}

			/// <summary>
			/// Deleted or archived cloud items never download, and a missing local item always
			/// does. A modified local item in a two-way sync is kept; otherwise the item downloads
			/// when the cloud revision is newer, such as local 2 against cloud 3.
			/// </summary>
			protected virtual bool IsDownload
			{
				get
				{
					if (_cloud == null || _cloud.IsDeleted || _cloud.IsArchived)
						return false;

					if (_local == null)
						return true;

					if (_localReadonly)
						return _local.Revision < _cloud.Revision;

					if (_local.IsModified)
						return false;

					return _local.Revision < _cloud.Revision;
				}
			}

			/// <summary>
			/// Copies id, read-only flag, owner, name and revision; either argument being null
			/// makes it a no-op.
			/// </summary>
			private static void CopyMetaFromCloud(ICloudSyncMeta tar, ICloudSyncMeta cloud)
			{
				if (tar == null || cloud == null)
					return;

				tar.Id = cloud.Id;
				tar.IsReadOnly = cloud.IsReadOnly;
				tar.Owner = cloud.Owner;
				tar.Name = cloud.Name;
				tar.Revision = cloud.Revision;
			}

			/// <summary>
			/// After the file arrives, metadata stored with it is reused and refreshed from the
			/// cloud entry, or the cloud entry is cloned when there is none. Pending flags are
			/// cleared, conflict links are carried over from the local entry, and the result is
			/// copied into the local object so memory matches disk.
			/// </summary>
			protected virtual bool Download()
			{
				if (_cloud == null || !DownloadFile(_cloud.Id))
					return false;

				string path = GetFilePath(_cloud.Id);
				ICloudSyncMeta meta = CloudSyncMetaStore.LoadCloudSyncMeta(path);
				if (meta == null)
					meta = XmlableFactory.CreateXmlFormatter().Clone(_cloud) as ICloudSyncMeta;
				else
					CopyMetaFromCloud(meta, _cloud);

				meta.SyncedTime = DateTime.UtcNow;
				meta.IsModified = false;
				meta.IsDeleted = false;
				meta.IsArchived = false;
				meta.NeedUpdate = false;

				if (_local != null)
				{
					meta.ConfilctedLocalId = _local.ConfilctedLocalId;
					meta.ConflictedCloudId = _local.ConflictedCloudId;
					XmlableFactory.CreateXmlFormatter().CopyData(_local, meta);
				}

				CloudSyncMetaStore.SaveCloudSyncMeta(path, meta);
				return true;
			}

			/// <summary>
			/// Applies only to two-way kinds where both sides exist, neither side is already linked
			/// to a conflict and the local item is not deleted. A modified local item conflicts
			/// when the cloud is newer or the user lacks write access, for example local 5 modified
			/// against cloud 6.
			/// </summary>
			protected virtual bool IsConflict
			{
				get
				{
					if (_localReadonly)
						return false;

					if (_cloud == null || _local == null)
						return false;

					if (!string.IsNullOrEmpty(_local.ConflictedCloudId) || !string.IsNullOrEmpty(_local.ConfilctedLocalId))
						return false;

					if (_local.IsDeleted)
						return false;

					return _local.IsModified && (_local.Revision < _cloud.Revision || !HasWriteAccessOnCloud);
				}
			}

			/// <summary>
			/// Keeps both versions: the local file is renamed to a new id, and the cloud version is
			/// downloaded under the original id. The renamed copy is linked to the cloud id and
			/// stays modified, while the cloud copy's metadata links back to the new id. If the
			/// download fails, the rename is undone and false is returned.
			/// </summary>
			protected virtual bool DealConflict()
			{
				if (_localReadonly)
					return true;

				// A local item already linked to an existing conflict copy is not split again.
				if (!string.IsNullOrEmpty(_local.ConfilctedLocalId) && GetLocalItem(_local.ConfilctedLocalId) != null)
					return false;

				// keep the local copy under a new id
				string localPath = GetFilePath(_local.Id);
				string newId = Guid.NewGuid().ToString("N");
				string newPath = GetFilePath(newId);
				File.Move(localPath, newPath);

				if (!DownloadFile(_cloud.Id))
				{
					File.Move(newPath, localPath);
					return false;
				}

				_local.Id = newId;
				_local.ConflictedCloudId = _cloud.Id;
				_local.SyncedTime = DateTime.UtcNow;
				_local.IsDeleted = false;
				_local.IsArchived = false;
				_local.NeedUpdate = false;
				_local.IsModified = true;
				_local.IsReadOnly = _cloud.IsReadOnly;
				_local.Owner = _cloud.Owner;
				CloudSyncMetaStore.SaveCloudSyncMeta(newPath, _local);

				string cloudPath = GetFilePath(_cloud.Id);
				ICloudSyncMeta cloudMeta = CloudSyncMetaStore.LoadCloudSyncMeta(cloudPath);
				if (cloudMeta == null)
					cloudMeta = XmlableFactory.CreateXmlFormatter().Clone(_cloud) as ICloudSyncMeta;
				else
					CopyMetaFromCloud(cloudMeta, _cloud);

				cloudMeta.ConfilctedLocalId = newId;
				cloudMeta.SyncedTime = DateTime.UtcNow;
				cloudMeta.IsDeleted = false;
				cloudMeta.IsArchived = false;
				cloudMeta.IsModified = false;
				cloudMeta.NeedUpdate = false;
				XmlableFactory.CreateXmlFormatter().CopyData(_cloud, cloudMeta);
				CloudSyncMetaStore.SaveCloudSyncMeta(cloudPath, cloudMeta);
				return true;
			}

			/// <summary>
			/// A local deletion is applied locally once the cloud item is gone or deleted, and for
			/// read-only kinds a local item the cloud no longer lists is removed.
			/// </summary>
			protected virtual bool IsLocalRemove
			{
				get
				{
					if (_local != null && _local.IsDeleted && (_cloud == null || _cloud.IsDeleted))
						return true;

					if (_localReadonly && _cloud == null && _local != null)
						return true;

					return false;
				}
			}

			/// <summary>
			/// Takes the name, owner and read-only flag from the cloud, and saves the metadata
			/// once, only if something changed.
			/// </summary>
			protected virtual void UpdateLocalMeta()
			{
				if (_cloud == null || _local == null)
					return;

				bool changed = false;
				if (_local.Name != _cloud.Name)
				{
					_local.Name = _cloud.Name;
					changed = true;
				}

				if (_local.Owner != _cloud.Owner)
				{
					_local.Owner = _cloud.Owner;
					changed = true;
				}

				if (_local.IsReadOnly != _cloud.IsReadOnly)
				{
					_local.IsReadOnly = _cloud.IsReadOnly;
					changed = true;
				}

				if (changed)
					CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(_local.Id), _local);
			}

			/// <summary>
			/// Branches are tried in the order cloud deleted, local deleted, cloud archived, local
			/// archived. Each removes the local copy, and in two-way kinds the local-side branches
			/// first delete or archive the item on the cloud.
			/// </summary>
			protected virtual void CloudDeleteArchive()
			{
				if (_cloud == null || _local == null)
					return;

				if (_cloud.IsDeleted)
				{
					_local.IsDeleted = true;
					LocalRemove(_local.Id);
				}
				else if (!_localReadonly && _local.IsDeleted)
				{
					if (!_cloud.IsDeleted)
						CloudDelete(_cloud.Id);
					LocalRemove(_local.Id);
				}
				else if (_cloud.IsArchived)
				{
					_local.IsArchived = true;
					LocalRemove(_local.Id);
				}
				else if (!_localReadonly && _local.IsArchived)
				{
					if (!_cloud.IsDeleted && !_cloud.IsArchived)
						CloudArchive(_cloud.Id);
					LocalRemove(_local.Id);
				}
			}

			/// <summary>
			/// Removes any local item still flagged deleted or archived after the steps above.
			/// </summary>
			protected virtual void LocalCleanUp()
			{
				if (_local == null)
					return;

				if (_local.IsDeleted || _local.IsArchived)
					LocalRemove(_local.Id);
			}

			/// <summary>
			/// Numbers conflict pairs for display: cloud copies, those with ConfilctedLocalId, are
			/// sorted by name, and each pair gets its 1-based position on both sides, so cloud
			/// copies named Beta and Alpha get 2 and 1. Copies whose partner is gone lose their
			/// link and index, and non-conflict items with a stale index are reset to 0.
			/// </summary>
			protected virtual void SetConflictIndex(IEnumerable<ICloudSyncMeta> datas)
			{
				Dictionary<string, ICloudSyncMeta> cloudConflicts = new Dictionary<string, ICloudSyncMeta>();
				Dictionary<string, ICloudSyncMeta> localConflicts = new Dictionary<string, ICloudSyncMeta>();

				foreach (ICloudSyncMeta m in datas)
				{
					if (!string.IsNullOrEmpty(m.ConfilctedLocalId))
					{
						// Cloud copies are keyed by their own id and local copies by the cloud id
						// they point to, so both maps share a key for each complete pair.
						cloudConflicts[m.Id] = m;
					}
					else if (!string.IsNullOrEmpty(m.ConflictedCloudId))
					{
						localConflicts[m.ConflictedCloudId] = m;
					}
					else if (m.ConflictedIndex != 0)
					{
						m.ConflictedIndex = 0;
						CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(m.Id), m);
					}
				}

				List<ICloudSyncMeta> sorted = new List<ICloudSyncMeta>(cloudConflicts.Values);
				sorted.Sort(CompareName);

				for (int i = 0; i < sorted.Count; i++)
				{
					ICloudSyncMeta cloud = sorted[i];
					ICloudSyncMeta local;
					localConflicts.TryGetValue(cloud.Id, out local);
					if (local == null)
					{
						cloud.ConfilctedLocalId = null;
						cloud.ConflictedIndex = 0;
						CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(cloud.Id), cloud);
					}
					else
					{
						cloud.ConflictedIndex = i + 1;
						CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(cloud.Id), cloud);
						local.ConflictedIndex = i + 1;
						CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(local.Id), local);
					}
				}

				foreach (KeyValuePair<string, ICloudSyncMeta> kv in localConflicts)
				{
					if (!cloudConflicts.ContainsKey(kv.Key))
					{
						kv.Value.ConflictedCloudId = null;
						kv.Value.ConflictedIndex = 0;
						CloudSyncMetaStore.SaveCloudSyncMeta(GetFilePath(kv.Value.Id), kv.Value);
					}
				}
			}

			/// <summary>
			/// Uses string.Compare's default culture-sensitive comparison.
			/// </summary>
			private static int CompareName(ICloudSyncMeta lhs, ICloudSyncMeta rhs)
			{
				return string.Compare(lhs.Name, rhs.Name);
			}
		}

		#endregion

		/// <summary>
		/// Created on first use of the class; with the private constructor this is the only
		/// instance, exposed through Instance.
		/// </summary>
		private static readonly M2ClientInfo _instance = new M2ClientInfo();
		public static M2ClientInfo Instance	{ get { return _instance;} }
	}
}
