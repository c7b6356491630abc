/*
 * Wraps a cloud service's HTTP endpoints as blocking methods for login, licensing, store
 * purchases, project and profile sync, product database queries and file uploads. Each call takes
 * the base parameters from DefaultParas, adds its own fields, builds a new M2CloudHttp through
 * CreateHttpObj with the shared cookie container, and posts to an address taken from the URL set.
 * It then copies the reply's Result, Message, Data, Datas or Dict into the return value and out
 * parameters. The URL set is refetched from its entry address while it is marked dirty, and the
 * login methods mark it dirty so the refetch runs with the new session cookies. Progress and
 * message-sent events raised by each HTTP object are passed on to this class's own subscribers,
 * and a progress handler can cancel a download while SaveStreamToFile is writing it.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using Gartatec.M2CloudData;
using Gartatec.Xmlable;
using Gartatec.Production;

namespace Gartatec.M2CloudClient
{
	/// <summary>
	/// One instance holds the cookie container, the URL set and the event subscribers that every
	/// request reuses; a new M2CloudHttp object is built for each call.
	/// </summary>
	public class M2CloudApi
	{
		/// <summary>
		/// Key that IsLogined looks for in the reply dictionary, matched case-insensitively after
		/// trimming.
		/// </summary>
		private const string _logoutQuitKeyName = "LogoutQuit";
		private M2CloudUrls _urls;
		private CookieContainer _cookieContainer;
		/// <summary>
		/// Source of the base request parameters; every method calls GetDictionary on it and adds
		/// its own fields before posting.
		/// </summary>
		private M2DefaultParas _defParas = new M2DefaultParas();
		/// <summary>
		/// Subscriber lists for the two public events; CreateHttpObj checks whether they are empty
		/// to decide whether to hook each HTTP object.
		/// </summary>
		private IEventHandlerMgr<M2DataTransferedEventArgs> _DataTransferedMgr = EventHandlerMgr.Create<M2DataTransferedEventArgs>();
		private IEventHandlerMgr<M2MessageSentEventArgs> _MessageSentMgr = EventHandlerMgr.Create<M2MessageSentEventArgs>();
        private const int Download_TimeOut = -1;//reset to unlimit
		private const int Upload_TimeOut = -1;//reset to unlimit
		/// <summary>
		/// Stores the shared cookie container and URL set as given; the URL set is refetched
		/// lazily, the first time Urls is read while it is dirty.
		/// </summary>
		public M2CloudApi(CookieContainer cookieCtner, M2CloudUrls urls)
		{
			_cookieContainer = cookieCtner;
			_urls = urls;
		}

		/// <summary>
		/// Copied into every MessageSent event argument before it is delivered, so subscribers can
		/// tell which caller context a sent message belongs to.
		/// </summary>
		public Object MessageToken { get; set; }

		/// <summary>
		/// Subscribing only affects HTTP objects created afterwards, because CreateHttpObj attaches
		/// the forwarder only when this list is non-empty at creation time.
		/// </summary>
		public event EventHandler<M2DataTransferedEventArgs> DataTransfered
		{
			add
			{
				_DataTransferedMgr.AddHandler(value);
			}
			remove
			{
				_DataTransferedMgr.RemoveHandler(value);
			}
		}

		/// <summary>
		/// Same timing rule as DataTransfered: a handler added while a request is already running
		/// does not receive that request's messages.
		/// </summary>
		public event EventHandler<M2MessageSentEventArgs> MessageSent
		{
			add
			{
				_MessageSentMgr.AddHandler(value);
			}
			remove
			{
				_MessageSentMgr.RemoveHandler(value);
			}
		}

		/// <summary>
		/// Reports progress for SaveStreamToFile and returns whether to continue. With no
		/// subscribers it returns true at once; otherwise any handler can set IsCanceled on the
		/// shared argument to make it return false and stop the copy.
		/// </summary>
		private bool OnDataTransfered(int transferedCnt, int totalCnt)
		{
			if (_DataTransferedMgr.IsEmpty)
				return true;
			else {
				M2DataTransferedEventArgs arg = new M2DataTransferedEventArgs(transferedCnt, totalCnt);
				_DataTransferedMgr.DeliverEvent(this, arg);
				return !arg.IsCanceled;
			}
		}

		/// <summary>
		/// Builds the HTTP object for one request, using the shared Cookies unless another
		/// container is passed, so session cookies from login are carried on later calls. The
		/// forwarders are attached only when someone is listening, which avoids per-request event
		/// work otherwise.
		/// </summary>
		private M2CloudHttp CreateHttpObj(int? timeOut, CookieContainer ctner = null)
		{
			var retVal = new M2CloudHttp(ctner == null ? this.Cookies : ctner, timeOut);
			if (!_DataTransferedMgr.IsEmpty)
				retVal.DataTransfered += this.Httpobj_DataTransfered;
			if (!_MessageSentMgr.IsEmpty)
				retVal.MessageSent += this.obj_MessageSent;
			return retVal;
		}

		/// <summary>
		/// Stamps MessageToken onto the argument before delivery; the sender passed on is the HTTP
		/// object, not this class.
		/// </summary>
		void obj_MessageSent(object sender, M2MessageSentEventArgs e)
		{
			if (_MessageSentMgr.IsEmpty)
				return;
			e.MessageToken = MessageToken;
			_MessageSentMgr.DeliverEvent(sender, e);
		}

		/// <summary>
		/// Passes progress straight through; cancellation is read only by OnDataTransfered, not
		/// here.
		/// </summary>
		void Httpobj_DataTransfered(object sender, M2DataTransferedEventArgs e)
		{
			_DataTransferedMgr.DeliverEvent(sender, e);
		}

		#region Public Methods
		/// <summary>
		/// Replacing the container affects only HTTP objects created after the assignment.
		/// </summary>
		public CookieContainer Cookies
		{
			get { return _cookieContainer; }
			set { _cookieContainer = value; }
		}

		public M2DefaultParas DefaultParas
		{
			get { return _defParas; }
		}

		/// <summary>
		/// Reading this property can trigger a network fetch through UpdateUrls when the set is
		/// dirty. The fetch result is ignored, so a failed refresh still returns the existing,
		/// stale set and the next read tries again.
		/// </summary>
		public M2CloudUrls Urls
		{
			get {
				UpdateUrls(this.Cookies, null);
				return _urls; 
			}
			set { _urls = value; }
		}

		/// <summary>
		/// Returns true at once when the set is clean. Otherwise it GETs the entry address and
		/// copies the returned addresses into the existing object, so references held elsewhere see
		/// the new values. IsDirty is cleared only on success, and any failure, wrong data type or
		/// exception gives false.
		/// </summary>
		public bool UpdateUrls(CookieContainer cookies, int? timeOut)
		{
			if (!_urls.IsDirty)
				return true;

			try
			{
				// The entry address is read before fetching because the copy below overwrites the
				// other addresses but leaves this object in place.
				var entry = _urls.Entry;
				M2CloudHttp httpobj = CreateHttpObj(timeOut, cookies);
				var apiRet = httpobj.HttpGet(entry);
				if (!apiRet.Result)
					return false;
				M2CloudUrls urls = apiRet.Data as M2CloudUrls;
				if (urls == null)
					return false;
				_urls.CopyUrlsFrom(urls);
				this._urls.IsDirty = false;
				return true;
			}
			catch (System.Exception ex)
			{
				LogCldClient.LogDebug("M2CloudUrls.UpdateUrls exception:", ex);
				return false;
			}
		}

		/// <summary>
		/// Reads Urls, so a dirty URL set is refreshed before the check is sent.
		/// </summary>
		public bool IsLogined(out string msg, int? timeOut = null)
		{
			M2CloudHttp httpobj = CreateHttpObj(timeOut, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.UserIsLogined, DefaultParas.GetDictionary());
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// On a failed check, scans the reply dictionary for a LogoutQuit entry. For example, a key
		/// of " logoutquit " with value "TRUE" sets logOutQuit, because both sides are trimmed and
		/// compared without case. The flag stays false when the check succeeds.
		/// </summary>
		public bool IsLogined(out string msg, out bool logOutQuit, int? timeOut = null)
		{
			logOutQuit = false;
			M2CloudHttp httpobj = CreateHttpObj(timeOut, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.UserIsLogined, DefaultParas.GetDictionary());
			msg = apiRet.Message;
			if (!apiRet.Result) {
				foreach(var kvp in apiRet.Dict)
				{
					if(string.Compare(kvp.Key?.Trim(), _logoutQuitKeyName, true)!=0)
						continue;
					var logoutquitStr = kvp.Value?.Trim();
					if (string.Compare(logoutquitStr, "true", true) == 0) {
						logOutQuit = true;
						break;
					}
				}
			}
			return apiRet.Result;
		}

		public bool IsThirdPartyAdmin(out string msg, int? timeOut=null)
		{
			M2CloudHttp httpobj = CreateHttpObj(timeOut, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.UserIsThirdPartyAdmin, DefaultParas.GetDictionary());
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// Uses _urls directly rather than Urls, so registering does not trigger a URL refresh
		/// first. Add throws if the base parameters already hold one of these keys, unlike the
		/// indexer assignments used by later methods. The two booleans are sent as the strings
		/// "true" or "false".
		/// </summary>
		public bool Register(string email, string psw, string firstName, string lastName, string phone, string businessName, string howFind, bool importPlan,
			bool demoRequest, out string msg)
		{
			IDictionary<string, string> para = DefaultParas.GetDictionary();
			para.Add("m2Id", email);
			para.Add("password", psw);
			para.Add("firstName", firstName);
			para.Add("lastName", lastName);
			para.Add("phone", phone);
			para.Add("businessName", businessName);
			para.Add("howFind", howFind);
			para.Add("importPlan", importPlan ? "true" : "false");
			para.Add("demoRequest", demoRequest ? "true" : "false");
			M2CloudHttp httpobj = CreateHttpObj(null);
			M2ApiResult apiRet = httpobj.HttpPost(_urls.UserRegister, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// Also posts to _urls without a refresh, because no session exists yet. isNeedSurvey and a
		/// true return require the reply to succeed; the survey flag is read only when the key is
		/// present and is compared case-insensitively to "true".
		/// </summary>
		public bool Login(string id, string pwd, out bool isNeedSurvey, out string msg, int? timeout = null)
		{
			IDictionary<string, string> para = DefaultParas.GetDictionary();
			para.Add("m2Id", id);
			para.Add("password", pwd);
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(_urls.UserLogin, para);
			isNeedSurvey = false;
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;

			// Marks the set dirty so UpdateUrls refetches it with the cookies the login just
			// stored; its result is ignored, so login reports success even if the refresh fails.
			_urls.IsDirty = true;
			//borrow above httpobj and cookies
			UpdateUrls(this.Cookies, timeout);

			if (apiRet.Dict.ContainsKey("IsNeedSurvey"))
				isNeedSurvey = (string.Compare(apiRet.Dict["IsNeedSurvey"], "true", true) == 0);
			return true;
		}

		/// <summary>
		/// Returns the account name rather than a bool; null means the call failed or the reply had
		/// no M2User with a non-empty UserAccount. The URL refresh runs only after that check
		/// passes.
		/// </summary>
		public string ThirdPartyLogin(M2LoginType type, string token, string userId, string userEmail, string userName, out string msg, int? timeout = null)
		{
			IDictionary<string, string> para = DefaultParas.GetDictionary();
			para.Add("ThirdPartyName", type.ToString());
			para.Add("ThirdPartyToken", token);
			para.Add("ThirdPartyUserId", userId);
			para.Add("ThirdPartyEmail", userEmail);
			para.Add("ThirdPartyUserName", userName);
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(_urls.ThirdPartyLogin, para);
			msg = apiRet.Message;
			M2User user = apiRet.Data as M2User;
			if (!apiRet.Result || (user == null) || string.IsNullOrEmpty(user.UserAccount))
				return null;
			this._urls.IsDirty = true;
			//borrow above httpobj and cookies
			UpdateUrls(this.Cookies, timeout);
			return user.UserAccount;
		}

		/// <summary>
		/// Posts to a different address than the other overload and takes the provider name as a
		/// plain string. The URL refresh runs whenever Result is true, and the returned UserModel
		/// may still be null if Data is of another type.
		/// </summary>
		public UserModel ThirdPartyLogin(string name, string email, string userId, string userName, string token, out string msg, int? timeout = null)
		{
			IDictionary<string, string> para = DefaultParas.GetDictionary();
			para.Add ("ThirdPartyName", name);
			para.Add ("ThirdPartyEmail", email);
			para.Add ("ThirdPartyUserId", userId);
			para.Add ("ThirdPartyUserName", userName);
			para.Add ("ThirdPartyToken", token);
			M2CloudHttp httpobj = CreateHttpObj (timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost (_urls.UserThirdPartyLogin, para);
			msg = apiRet.Message;
			if (!apiRet.Result) {
				return null;
			}
			this._urls.IsDirty = true;
			//borrow above httpobj and cookies
			UpdateUrls (this.Cookies, timeout);

			UserModel user = apiRet.Data as UserModel;
			return user;
		}

		/// <summary>
		/// Clears the caller's list before posting, so it is left empty on failure. Null entries
		/// are skipped, but the foreach cast raises InvalidCastException for any non-null entry
		/// that is not an IUserLicenseData.
		/// </summary>
		public bool GetUserLicenseDatas(IList<IUserLicenseData> licDatas, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			if (licDatas == null)
				return false;
			licDatas.Clear();
			var para = DefaultParas.GetDictionary();
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.LicenseList, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;
			foreach (IUserLicenseData lic in apiRet.Datas) {
				if (lic != null)
					licDatas.Add(lic);
			}
			return true;
		}

		/// <summary>
		/// Fills the list like GetUserLicenseDatas, then reads HasNonTrial by indexing the reply
		/// dictionary. A successful reply must therefore contain that key, and its value is
		/// compared to "true" without case.
		/// </summary>
		public bool GetTrialLicenseDatas(IList<ITrialLicenseData> licDatas, out bool hasNonTrial, out string msg, int? timeout = null)
		{
			hasNonTrial = false;
			msg = string.Empty;
			if (licDatas == null)
				return false;
			licDatas.Clear();
			var para = DefaultParas.GetDictionary();
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.TrialLicenseList, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;
			foreach (ITrialLicenseData lic in apiRet.Datas) {
				if (lic != null)
					licDatas.Add(lic);
			}
			hasNonTrial = (string.Compare(apiRet.Dict["HasNonTrial"], "true", true) == 0);
			return true;
		}

		/// <summary>
		/// licData is assigned even on failure, so a reply with Result false can still hand back
		/// license data in the out parameter.
		/// </summary>
		public bool GetTrialLicense(string licenseId, out IM2License licData, out string msg, int? timeout = null)
		{
			msg = null;
			licData = null;
			var para = DefaultParas.GetDictionary();
			para ["licenseId"] = licenseId;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.LicenseTrialUse, para);
			msg = apiRet.Message;
			licData = apiRet.Data as IM2License;
			if (!apiRet.Result || licData == null)
				return false;
			return true;
		}

		/// <summary>
		/// Same pattern as DeactivateLicense: success needs both Result and license data of type
		/// IM2License.
		/// </summary>
		public bool ActivateLicense(string licInstanceId, out IM2License licData, out string msg, int? timeout = null)
		{
			msg = null;
			licData = null;
			var para = DefaultParas.GetDictionary();
			para["LicenseInstanceId"] = licInstanceId;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.LicenseActivate, para);
			msg = apiRet.Message;
			licData = apiRet.Data as IM2License;
			if (!apiRet.Result || licData == null)
				return false;
			return true;
		}

		public bool DeactivateLicense(string licInstanceId, out IM2License licData, out string msg, int? timeout = null)
		{
			msg = null;
			licData = null;
			var para = DefaultParas.GetDictionary();
			para["LicenseInstanceId"] = licInstanceId;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.LicenseDeactivate, para);
			msg = apiRet.Message;
			licData = apiRet.Data as IM2License;
			if (!apiRet.Result || licData == null)
				return false;
			return true;
		}

		/// <summary>
		/// Asks for the update interval in the reply dictionary. The interval comes from the
		/// dictionary only on a failed reply, otherwise from the message text; a successful reply
		/// also needs IM2License data to return true.
		/// </summary>
		public bool UpdateLicense(out IM2License licData, out string msg, out bool logOutQuit, out TimeSpan? updateInterval, int? timeout = null)
		{
			msg = null;
			logOutQuit = false;
			updateInterval = null;
			licData = null;
			var para = DefaultParas.GetDictionary();
			para["UpdateIntervalReturnType"] = "Dict";
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.LicenseUpdate, para);
            msg = apiRet.Message;

			bool foundUpdateInterval = false;
			// On failure the reply dictionary is scanned with keys trimmed and upper-cased, so
			// "LogoutQuit" and " logoutquit" both match the first case.
			if (!apiRet.Result && apiRet.Dict != null) {  
                //work around needed for current m2 cloud logout action, logouttype should have != 0, so Result is false, but key value included in Dict
				foreach (var kvp in apiRet.Dict) {  
					var key = kvp.Key?.Trim().ToUpper();
					switch (key) {
						case "LOGOUTQUIT":
							var val = kvp.Value?.Trim();
							if (string.Compare(val, "true", true) == 0)
								logOutQuit = true;
							break;
						case "UPDATEINTERVAL":
							// The key counts as found even if its value fails to parse, in which
							// case updateInterval stays null and the message text is not tried.
							foundUpdateInterval = true;
							TimeSpan t;
							if (TimeSpan.TryParse(kvp.Value, out t))
								updateInterval = t;
							break;
					}
				}
			}
			if (!foundUpdateInterval) { //work around needed for current m2 cloud logout action, original msg for updateInterval
				TimeSpan t;
				// Fallback parse of the message text; for example, a message of "01:30:00" gives
				// an interval of 1 hour 30 minutes, and text that does not parse leaves
				// updateInterval null.
				if (TimeSpan.TryParse(msg, out t))
					updateInterval = t;
			}
			licData = apiRet.Data as IM2License;
            if (!apiRet.Result || licData == null)
			{
                return false;
			}
            return true;
		}

		/// <summary>
		/// Sends the purchase metadata stream as a multipart part named "metadata"; amount is
		/// formatted with decimal.ToString, which follows the current culture's number format.
		/// </summary>
		public bool PurchaseLicense(Stream metadata, string appleId, decimal amount, string currencyCode, out IM2License licData, out string msg, int? timeout = null)
		{
			msg = null;
			licData = null;
			var para = DefaultParas.GetDictionary();
			para["appleId"] = appleId;
			para["amount"] = amount.ToString();
			para["currencyCode"] = currencyCode;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.IOSLicensePurchase, para, metadata, "metadata");
			msg = apiRet.Message;
			licData = apiRet.Data as IM2License;
			if (!apiRet.Result || licData == null)
				return false;
			return true;
		}

		/// <summary>
		/// licData is not preset before the request, but it is always assigned from the reply
		/// before returning.
		/// </summary>
		public bool PurchaseRestore(Stream metadata, string appleId, out IM2License licData, out string msg, int? timeout = null)
		{
			msg = null;
			var para = DefaultParas.GetDictionary();
			para["appleId"] = appleId;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.IOSPurchaseRestore, para, metadata, "metadata");
			msg = apiRet.Message;
			licData = apiRet.Data as IM2License;
			if (!apiRet.Result || licData==null)
				return false;
			return true;
		}

		/// <summary>
		/// Appends to the caller's list without clearing it first. Entries of another type are
		/// skipped silently through the as cast, unlike the license list methods.
		/// </summary>
		public bool PurchaseSubscriptions(List<AppleSubscriptionInfo> appleSubscriptionInfos, out string msg, int? timeout = null)
		{
			msg = null;
			var httpobj = CreateHttpObj(timeout, null);
			var para = DefaultParas.GetDictionary();
			M2ApiResult apiRet = httpobj.HttpPost(Urls.IOSPurchaseSubscriptions, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;
			foreach (IXmlable xml in apiRet.Datas) {
				AppleSubscriptionInfo data = xml as AppleSubscriptionInfo;
				if (data != null)
					appleSubscriptionInfos.Add (data);
			}
			return true;
		}

		/// <summary>
		/// Returns true whenever Result is true, even if Data is not subscription info; in that
		/// case appleSubscriptionInfo stays null.
		/// </summary>
		public bool PurchaseSubscription(string orginalTransactionId, out AppleSubscriptionInfo appleSubscriptionInfo, out string msg, int? timeout = null)
		{
			msg = null;
			appleSubscriptionInfo = null;
			var httpobj = CreateHttpObj(timeout, null);
			var para = DefaultParas.GetDictionary();
			para["originalTransactionId"] = orginalTransactionId;
			M2ApiResult apiRet = httpobj.HttpPost(Urls.IOSPurchaseSubscription, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;
			var data =  apiRet.Data as AppleSubscriptionInfo;
			if (data != null)
				appleSubscriptionInfo = data;
			return true;
		}

		/// <summary>
		/// Same upload shape as PurchaseLicense, but only the success flag is returned.
		/// </summary>
		public bool PurchaseStorage(Stream metadata, string appleId, decimal amount, string currencyCode, out string msg, int? timeout = null)
		{
			msg = null;
			var para = DefaultParas.GetDictionary();
			para["appleId"] = appleId;
			para["amount"] = amount.ToString();
			para["currencyCode"] = currencyCode;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.IOSStoragePurchase, para, metadata, "metadata");
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// AcceptHtml is added only when requested and is otherwise left out. A reply with no Datas
		/// counts as failure, and versions are appended to the list without clearing it.
		/// </summary>
		public bool GetAppUpdateVersions(IList<M2AppVersion> versions, bool acceptHtml, out string msg, int? timeout = null)
		{
			msg = null;
			IDictionary<string, string> para = DefaultParas.GetDictionary();
			if (acceptHtml)
				para["AcceptHtml"] = "true";
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.AppUpdateVersions, para);
			msg = apiRet.Message;
			if (!apiRet.Result || apiRet.Datas == null)
				return false;

			foreach (IXmlable xml in apiRet.Datas) {
				M2AppVersion ver = xml as M2AppVersion;
				if (ver != null)
					versions.Add (ver);
			}
			return true;
		}

		public bool IsDeviceActive(out string msg, int? timeout = null)
		{
			msg = null;
			IDictionary<string, string> para = DefaultParas.GetDictionary();
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.IsDeviceActive, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// Purchase page address with auto-login and no project id; see GetSpecifyUrlValue for how
		/// the redirect is built.
		/// </summary>
		public string GetPurchaseUrl(out string msg, int? timeout = null)
		{
			return GetSpecifyUrlValue(Urls.LicensePurchase, null, true, out msg, timeout);
		}

		/// <summary>
		/// Adds the project id as a pid query parameter. With auto-login, it wraps the result in
		/// the redirect address with a one-time token. For example, "a/p?x=1" with project "7"
		/// becomes "a/p?x=1&amp;pid=7", then
		/// "&lt;UrlRedirect&gt;?token=T&amp;targetUrl=a/p?x=1%26pid=7".
		/// </summary>
		public string GetSpecifyUrlValue(string url, string projectId, bool isAutoLogin, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			if (string.IsNullOrEmpty(url))
				return null;
			var tmpUrl = url;
			if(!string.IsNullOrEmpty(projectId))
				tmpUrl = url.Contains("?")?string.Format("{0}&pid={1}", url, projectId): string.Format("{0}?pid={1}", url, projectId);  
			if(isAutoLogin){
				var token = string.Empty;
				IDictionary<string, string> para = DefaultParas.GetDictionary();
				// Built directly rather than through CreateHttpObj, so this token request raises
				// no forwarded progress or message events.
				M2CloudHttp httpobj = new M2CloudHttp(_cookieContainer, null);
				M2ApiResult apiRet = httpobj.HttpPost(Urls.UserToken, para);
				// On success the token arrives in Message. On failure the token stays empty and
				// the redirect address is still returned, so callers must check msg to notice.
				if (apiRet.Result)
					token = apiRet.Message;
				else
					msg = apiRet.Message;
				// Each & in the target is escaped as %26 so the target's own query parameters stay
				// inside targetUrl instead of becoming parameters of the redirect. Other
				// characters are left unescaped.
				var redirectUrl = string.Format("{0}?token={1}&targetUrl={2}", Urls.UrlRedirect, token, tmpUrl.Replace("&", "%26"));
				return redirectUrl;
			}
			else{
				return tmpUrl;
			}
		}

		#region Cloud project methods
		/// <summary>
		/// Clears prjs before anything else, so the list is empty on failure. fromTime is sent as a
		/// UTC XML date-time string and omitted when null, which asks for the full list rather than
		/// changes since a time.
		/// </summary>
		public bool GetProjectList(DateTime? fromTime, IList<ICloudSyncMeta> prjs, out DateTime serverTime, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			serverTime = DateTime.MinValue;
			prjs.Clear();

			var para = DefaultParas.GetDictionary();
			if (fromTime != null)
				para["fromTime"] = XmlConvert.ToString((DateTime)fromTime, XmlDateTimeSerializationMode.Utc);

			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectList, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;

			// serverTime stays DateTime.MinValue when the reply carries none; callers that feed it
			// back as the next fromTime should allow for that.
			if (apiRet.ServerTime != null)
				serverTime = (DateTime)apiRet.ServerTime;
			foreach (ICloudSyncMeta prj in apiRet.Datas) {
				if (prj != null)
					prjs.Add(prj);
			}
			return true;
		}

		/// <summary>
		/// Success needs both Result and data of type ICloudSyncMeta; the out value is set from
		/// Data either way.
		/// </summary>
		public bool GetProjectInformation(string prjId, out ICloudSyncMeta prjSyncMeta, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			prjSyncMeta = null;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;

			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectInformation, para);
			msg = apiRet.Message;
			prjSyncMeta = apiRet.Data as ICloudSyncMeta;
			if (!apiRet.Result || prjSyncMeta == null)
				return false;

			return true;
		}

		/// <summary>
		/// Uses the unlimited download timeout and streams the body to disk through
		/// SaveStreamToFile. If the saved file yields sync metadata, its SyncedTime is stamped with
		/// the current UTC time and saved back. Missing metadata still returns true.
		/// </summary>
		public bool ProjectDownload(string prjId, string token, string targetPath, out string msg) {
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;
			para["token"] = token;
			M2CloudHttp httpobj = CreateHttpObj(Download_TimeOut, null);
			Stream retStream;
            int contentLength;                     
            M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectDownload, para, out retStream, out contentLength);
			msg = apiRet.Message;
			if (!apiRet.Result || retStream == null)
				return false;
            if (!SaveStreamToFile(retStream, targetPath, contentLength))
				return false;
			var synMeta = CloudSyncMetaStore.LoadCloudSyncMeta(targetPath);
			if (synMeta != null) {
				synMeta.SyncedTime = DateTime.UtcNow;
				CloudSyncMetaStore.SaveCloudSyncMeta(targetPath, synMeta);
			}
			return true;
		}

		/// <summary>
		/// Writes to dest + ".bak" first and moves it over dest only after the whole stream is
		/// copied, so a cancel or error leaves any existing dest untouched. Progress is reported
		/// before each write with the bytes written so far. For 40000 bytes in 16384-byte reads,
		/// the reports are 0, 0, 16384 and 32768.
		/// </summary>
		private bool SaveStreamToFile(Stream stream, string dest, int contentLength)
		{
			var tmpDest = dest + ".bak";
			try {
				using (var ostream = XmlZip.OpenWrite(tmpDest)) {
					var buf = new byte[16384];
					int transfered = 0;
					// First report before any read, which lets a subscriber cancel before a byte
					// is written.
					if (!OnDataTransfered(transfered, contentLength))
						return false;
					int cnt;
					while ((cnt = stream.Read(buf, 0, buf.Length)) > 0) {
						if (!OnDataTransfered(transfered, contentLength))
							return false;
						ostream.Write(buf, 0, cnt);
						transfered += cnt;

                    }
				}
				// File.Move fails if the destination exists, so the old file is removed first.
				if (File.Exists(dest))
					File.Delete(dest);
				File.Move(tmpDest, dest);
				return true;
			} catch (System.Exception ex) {
				LogCldClient.LogDebug("SaveStreamToFile exception", ex);
				return false;
			} finally {
				if (File.Exists(tmpDest))
					File.Delete(tmpDest);
				if (stream != null)
					stream.Close();
			}
		}

		/// <summary>
		/// The file stream is closed as soon as the post returns. Success needs both Result and
		/// returned ICloudSyncMeta, which callers take as the server's record of the uploaded
		/// project.
		/// </summary>
		public bool ProjectUpload(string prjId, string token, string sourcePath, out ICloudSyncMeta prjSyncMeta, out string msg)
		{
			msg = string.Empty;
			prjSyncMeta = null;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;
            para["token"] = token;
			M2CloudHttp httpobj = CreateHttpObj(Upload_TimeOut, null);
            M2ApiResult apiRet;
			using (var fileStream = File.OpenRead(sourcePath))
			{
                apiRet = httpobj.HttpPost(Urls.ProjectUpload, para, fileStream, Path.GetFileName(sourcePath));
			}
			prjSyncMeta = apiRet.Data as ICloudSyncMeta;
			msg = apiRet.Message;
			return apiRet.Result && prjSyncMeta != null;   
		}

        /// <summary>
        /// Uses the default timeout, since null is passed to CreateHttpObj.
        /// </summary>
        public bool ProjectDelete(string prjId, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectDelete, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}

		public bool ProjectArchive(string prjId, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectArchive, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// On success the token is carried in Message and returned, and msg stays empty; on failure
		/// msg gets the message and null is returned.
		/// </summary>
		public string GetProjectShareToken(string prjId, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectGetShareToken, para);
			if (apiRet.Result)
			{
				return apiRet.Message;
			}
			else
			{
				msg = apiRet.Message;
				return null;
			}
		}

		/// <summary>
		/// Sends the project id under the key "id", not "projectId" as the other project calls do.
		/// </summary>
		public bool AcceptProjectShare(string prjId, string token, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["id"] = prjId;
			para["token"] = token;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectAcceptShare, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}
		#endregion
        /// <summary>
        /// Clears pdbs first; the foreach cast requires every non-null entry to be an
        /// M2CloudProductDB.
        /// </summary>
        public bool GetM2CloudPDBList(IList<M2CloudProductDB> pdbs, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			pdbs.Clear();

			var para = DefaultParas.GetDictionary();

			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.CloudPDBList, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;

			foreach (M2CloudProductDB pdb in apiRet.Datas) {
				if (pdb != null)
					pdbs.Add(pdb);
			}
			return true;
		}
        /// <summary>
        /// Sends the query and paging values as strings. Total is kept only when it parses to a
        /// positive number, so "25" gives 25 while "0", a missing key or non-numeric text leaves
        /// total null. Products are collected the same way as in the list methods.
        /// </summary>
        public bool CloudPDBQuery(IList<ProductTexter> prods, string source,string para,string terms, int pageSize, int pageIndex, out int? total,out string msg, int? timeout = null)
        {
            total = null;
            msg = string.Empty;
            prods.Clear();

            var paras = DefaultParas.GetDictionary();
            paras["source"] = source;
            paras["para"] = para;
            paras["terms"] = terms;
            paras["pageSize"] = pageSize.ToString();
            paras["pageIndex"] = pageIndex.ToString();
            M2CloudHttp httpobj = CreateHttpObj(timeout, null);
            M2ApiResult apiRet = httpobj.HttpPost(Urls.CloudProductQuery, paras);
            msg = apiRet.Message;
            if (!apiRet.Result)
                return false;
            int tmp;
            string tmpString;
            apiRet.Dict.TryGetValue("Total", out tmpString);

            if (int.TryParse(tmpString, out tmp) && tmp > 0)
                total = tmp;

            foreach (ProductTexter prod in apiRet.Datas)
            {
                if (prod != null)
                    prods.Add(prod);
            }
            return true;
        }
		/// <summary>
		/// Common and personal profile lists differ only in the address chosen inside
		/// InnerGetProfileList.
		/// </summary>
		public bool GetProfileCommonList(string profileType, DateTime? fromTime, IList<ICloudSyncMeta> profiles, out DateTime serverTime, out string msg, int? timeout = null)
		{
			return InnerGetProfileList(profileType, true, fromTime, profiles, out serverTime, out msg, timeout);
		}
		public bool GetProfileList(string profileType, DateTime? fromTime, IList<ICloudSyncMeta> profiles, out DateTime serverTime, out string msg, int? timeout = null)
		{
			return InnerGetProfileList(profileType, false, fromTime, profiles, out serverTime, out msg, timeout);
		}
        /// <summary>
        /// Shared body of both profile list calls. isCommon picks ProfileCommonList or ProfileList,
        /// and the type, fromTime and serverTime handling matches GetProjectList.
        /// </summary>
        private bool InnerGetProfileList(string profileType, bool isCommon, DateTime? fromTime, IList<ICloudSyncMeta> profiles, out DateTime serverTime, out string msg, int? timeout)
		{
			msg = string.Empty;
			serverTime = DateTime.MinValue;
			profiles.Clear();

			var para = DefaultParas.GetDictionary();
			para["type"] = profileType;
			if (fromTime != null)
				para["fromTime"] = XmlConvert.ToString((DateTime)fromTime, XmlDateTimeSerializationMode.Utc);

			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(isCommon?Urls.ProfileCommonList:Urls.ProfileList, para);
			msg = apiRet.Message;
			if (!apiRet.Result)
				return false;

			if (apiRet.ServerTime != null)
				serverTime = (DateTime)apiRet.ServerTime;
			foreach (ICloudSyncMeta profile in apiRet.Datas) {
				if (profile != null)
					profiles.Add(profile);
			}
			return true;
		}

		/// <summary>
		/// Success needs both Result and returned ICloudSyncMeta, as in GetProjectInformation.
		/// </summary>
		public bool GetProfileInformation(string type, string profileId, out ICloudSyncMeta profileSyncMeta, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			profileSyncMeta = null;

			var para = DefaultParas.GetDictionary();
			para["type"] = type;
			para["profileId"] = profileId;
			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProfileInformation, para);
			msg = apiRet.Message;
			profileSyncMeta = apiRet.Data as ICloudSyncMeta;
			if (!apiRet.Result || profileSyncMeta == null)
				return false;

			return true;
		}

		/// <summary>
		/// Same download, save and SyncedTime stamping as ProjectDownload, keyed by profile id only
		/// and sending no token.
		/// </summary>
		public bool ProfileDownload(string profileId, string targetPath, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["profileId"] = profileId;
			M2CloudHttp httpobj = CreateHttpObj(Download_TimeOut, null);
			Stream retStream;
            int contentLength;                     
            M2ApiResult apiRet = httpobj.HttpPost(Urls.ProfileDownload, para, out retStream, out contentLength);
			msg = apiRet.Message;
			if (!apiRet.Result || retStream == null)
				return false;
            if (!SaveStreamToFile(retStream, targetPath, contentLength))
				return false;
			var synMeta = CloudSyncMetaStore.LoadCloudSyncMeta(targetPath);
			if (synMeta != null) {
				synMeta.SyncedTime = DateTime.UtcNow;
				CloudSyncMetaStore.SaveCloudSyncMeta(targetPath, synMeta);
			}
			return true;
		}

		/// <summary>
		/// Sends profileType alongside the id; success needs Result and returned sync metadata, as
		/// in ProjectUpload.
		/// </summary>
		public bool ProfileUpload(string profileId, string profileType, string sourcePath, out ICloudSyncMeta profileSyncMeta, out string msg)
		{
			msg = string.Empty;
			profileSyncMeta = null;
			var para = DefaultParas.GetDictionary();
			para["profileId"] = profileId;
			para["profileType"] = profileType;
			M2CloudHttp httpobj = CreateHttpObj(Upload_TimeOut, null);
            M2ApiResult apiRet;
			using (var fileStream = File.OpenRead(sourcePath))
			{
				apiRet = httpobj.HttpPost(Urls.ProfileUpload, para, fileStream, Path.GetFileName(sourcePath));
			}
			profileSyncMeta = apiRet.Data as ICloudSyncMeta;
			msg = apiRet.Message;
			return apiRet.Result && profileSyncMeta != null;   
		}

		/// <summary>
		/// Sends no profile id, and uses defName as the upload's file name instead of the name
		/// taken from sourcePath.
		/// </summary>
		public bool ProfileUpload3rdPartyDefPrintProfile(string defName, string sourcePath, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			M2CloudHttp httpobj = CreateHttpObj(Upload_TimeOut, null);
			M2ApiResult apiRet;
			using (var fileStream = File.OpenRead(sourcePath))
			{
				apiRet = httpobj.HttpPost(Urls.ProfileUpload3rdPartyDefPrintProfile, para, fileStream, defName);
			}
			msg = apiRet.Message;
			return apiRet.Result;
		}

		public bool ProfileDelete(string profileId, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["profileId"] = profileId;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProfileDelete, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}

		/// <summary>
		/// The token comes back in Message on success; msg is filled only on failure.
		/// </summary>
		public string GetProfileShareToken(string profileId, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["profileId"] = profileId;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProfileGetShareToken, para);
			if (apiRet.Result)
			{
				return apiRet.Message;
			}
			else
			{
				msg = apiRet.Message;
				return null;
			}
		}
		/// <summary>
		/// Sends every single-bit WebViewerOptions member as its name with "true" or "false". For
		/// example, options A|C over members A, B and C sends A=true, B=false and C=true, while
		/// zero and combined members are skipped. The address is read from the reply dictionary's
		/// "url" key, and an empty address counts as failure.
		/// </summary>
		public bool GetWebViewerUrl(string prjId, WebViewerOptions options, out string url, out string msg, int? timeout = null)
		{
			msg = string.Empty;
			url = null;
			var para = DefaultParas.GetDictionary();
			para["projectId"] = prjId;
            foreach (WebViewerOptions ev in Enum.GetValues(typeof(WebViewerOptions))) {
                if(!IsPowerOfTwo(ev))
                    continue;
				var hasOpt = options.HasFlag(ev);
				para.Add(ev.ToString(), hasOpt.ToString().ToLower());
			}

			M2CloudHttp httpobj = CreateHttpObj(timeout, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProjectWebViewerUrl, para);
			msg = apiRet.Message;
			// TryGetValue sets url to null when the key is missing, so both branches leave url
			// null without a value.
			if (apiRet.Dict != null)
				apiRet.Dict.TryGetValue("url", out url);
			else
				url = null;
			if (!apiRet.Result || string.IsNullOrEmpty(url))
				return false;
			return true;
		}
        /// <summary>
        /// Counts set bits by clearing the lowest one each pass, returning false as soon as a
        /// second bit appears. For example, 4 (binary 100) clears to 0 after one pass and gives
        /// true, while 6 (110) becomes 4 after one pass and fails on the second. Zero gives false.
        /// </summary>
        internal static bool IsPowerOfTwo(WebViewerOptions ev)
        {
            UInt64 lev = Convert.ToUInt64(ev);
            if (lev == 0)
                return false;
            int cnt = 0;
            while (lev != 0)
            {
                cnt++;
                if (cnt > 1)
                    return false;
                lev &= lev - 1;
            }
            return cnt==1;
        }
		public bool AcceptProfileShare(string type, string profileId, string token, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
			para["type"] = type;
			para["id"] = profileId;
			para["token"] = token;
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet = httpobj.HttpPost(Urls.ProfileAcceptShare, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}

        /// <summary>
        /// Uploads the file and saves the returned stream through SaveStreamToFile, so the
        /// temporary ".bak" handling and cancelable progress apply here too. The source file stays
        /// open until the converted result has been written.
        /// </summary>
        public bool ConvertMdbFile(string mdbFile, string destPdb, out string msg)
        {
            msg = string.Empty;
            var para = DefaultParas.GetDictionary();
            var httpobj = CreateHttpObj(null);
            using (var fileStream = File.OpenRead(mdbFile))
            {
                Stream retStream;
                int contentLength;
                var apiRet = httpobj.HttpPost(Urls.ProfileConvertMdbFile,para, fileStream, Path.GetFileName(mdbFile), out retStream, out contentLength);
                msg = apiRet.Message;
                if (!apiRet.Result)
                    return false;
                return SaveStreamToFile(retStream, destPdb, contentLength);
            }
        }

        public bool LogUpload(string sourcePath, out string msg){
            return UploadFile(Urls.LogUpload, sourcePath, out msg);
        }

        /// <summary>
        /// Shared body of LogUpload and UsageStatUpload. It posts the file under its own name with
        /// only the base parameters and the default timeout.
        /// </summary>
        private bool UploadFile(string url, string sourcePath, out string msg){
            msg = string.Empty;
			M2ApiResult apiRet;
			var para = DefaultParas.GetDictionary();
            var httpobj = CreateHttpObj(null);
			using (var fileStream = File.OpenRead(sourcePath))
			{
                apiRet = httpobj.HttpPost(url, para, fileStream, Path.GetFileName(sourcePath));
			}
			msg = apiRet.Message;
			return apiRet.Result;
		}

        public bool UsageStatUpload(string sourcePath, out string msg){
            return UploadFile(Urls.UsageStatUpload, sourcePath, out msg); 
        }

		/// <summary>
		/// Returns the raw reply so the caller reads Result, Data and the rest itself. The file is
		/// attached only when it exists and needUpload is set; otherwise a plain post with the base
		/// parameters is sent.
		/// </summary>
		public M2ApiResult SyncProjectTags(string filePath, bool needUpload)
		{
			var para = DefaultParas.GetDictionary();
			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet;
			if (File.Exists(filePath) & needUpload) {
				using (var fileStream = File.OpenRead (filePath)) {
					apiRet = httpobj.HttpPost (Urls.ProjectTags, para, fileStream, Path.GetFileName (filePath));
				}
			} else {
				apiRet = httpobj.HttpPost (Urls.ProjectTags, para);
			}
			return apiRet;
		}

		/// <summary>
		/// The updated mappings are sent as a UTF-8 part named "updatedMaps.xml" only when the
		/// string is non-empty. fromTime is added in UTC form when given, and the raw reply is
		/// returned.
		/// </summary>
		public M2ApiResult SyncProjectTagMappings(DateTime? fromTime, string updatedMapsXml)
		{
			var para = DefaultParas.GetDictionary();
			if (fromTime != null)
				para["fromTime"] = XmlConvert.ToString((DateTime)fromTime, XmlDateTimeSerializationMode.Utc);

			M2CloudHttp httpobj = CreateHttpObj(null, null);
			M2ApiResult apiRet;
			if (!string.IsNullOrEmpty(updatedMapsXml))
			{
				using (var memStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(updatedMapsXml)))
				{
					apiRet = httpobj.HttpPost(Urls.ProjectTagAssociations, para, memStream, "updatedMaps.xml");
				}
			}
			else
			{
				apiRet = httpobj.HttpPost(Urls.ProjectTagAssociations, para);
			}
			return apiRet;
		}
        /// <summary>
        /// Sends the JSON text as an ordinary form field, not as a file part.
        /// </summary>
        public bool PostUserSurvey(string jsonData, out string msg)
		{
			msg = string.Empty;
			var para = DefaultParas.GetDictionary();
            para.Add("surveyString", jsonData);
            M2CloudHttp httpobj = CreateHttpObj(null);
            M2ApiResult apiRet = httpobj.HttpPost(Urls.UserSurvey, para);
			msg = apiRet.Message;
			return apiRet.Result;
		}
		#endregion
	}
}
