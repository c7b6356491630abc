/*
 * Holds the service endpoint URLs, each built by appending a fixed path to one root, plus a list
 * of extra named links. The public constructors normalize the root and then assign every URL
 * property. Each property's setter stores its value in a dictionary under the trimmed, uppercased
 * key name, and its getter reads it back from there. FromXml and ToXml persist that dictionary,
 * the extra links and the root, and CopyUrlsFrom overlays another instance's entries onto this
 * one. Once stored, URLs no longer follow the root: only Entry and UserThirdPartyLogin are
 * recomputed from it on each read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudData
{
	[Xmlable("m2CloudUrls", IsUnique = true)]
	public class M2CloudUrls : IXmlable
	{
		public M2CloudUrls(string value) : this(value, null) { }

		/// <summary>
		/// A non-null root is trimmed and given a trailing slash so every path can be appended
		/// directly. For example, " svc " becomes "svc/", and UserLogin becomes "svc/User/Login". A
		/// null root stays null, and each URL is then just its path, such as "User/Login".
		/// </summary>
		public M2CloudUrls(string value, List<M2CloudSpecifyUrl> customUrls)
		{
			_root = value;
			if (_root != null)
			{
				_root = _root.Trim();
				if (!_root.EndsWith("/"))
					_root += "/";
			}
			OpenM2Url = _root + "UrlEntry/OpenM2Url";
			UserRegister = _root + "User/Register";
			UserLogin = _root + "User/Login";
			UserIsLogined = _root + "User/IsLogined";
			UserIsThirdPartyAdmin = _root + "User/IsThirdPartyAdmin";
			UserSurvey = _root + "User/UserSurvey";
			ThirdPartyLogin = _root + "User/ThirdPartyLogin";
			LicenseList = _root + "license/List";
			TrialLicenseList = _root + "license/TrialList";
			LicenseTrialUse = _root + "license/TrialUse";
			LicenseActivate = _root + "license/Activate";
			LicenseDeactivate = _root + "license/Deactivate";
			LicenseUpdate = _root + "license/Update";
			LicensePurchase = _root + "Purchase";
			IOSLicensePurchase = _root + "IOSPurchase/License";
			IOSStoragePurchase = _root + "IOSPurchase/Storage";
			IOSPurchaseSubscription = _root + "IOSPurchase/Subscription";
			IOSPurchaseSubscriptions = _root + "IOSPurchase/Subscriptions";
			IOSPurchaseRestore = _root + "IOSPurchase/Restore";
			AppUpdateVersions = _root + "license/GetAppUpdateVersions";
			IsDeviceActive = _root + "license/IsDeviceActive";
			ProjectList = _root + "Project/List";
			ProjectInformation = _root + "Project/Information";
			ProjectDownload = _root + "Project/Download";
			ProjectUpload = _root + "Project/Upload";
			ProjectDelete = _root + "Project/Delete";
			ProjectArchive = _root + "Project/Archive";
			ProjectGetShareToken = _root + "Project/GetShareToken";
			ProjectAcceptShare = _root + "Project/AcceptShare";
			ProjectAcceptShareWeb = _root + "MyProject/AcceptShare";
			ProjectWebViewerUrl = _root + "Project/WebViewerUrl";
			ProjectTags = _root + "Project/Tags";
			ProjectTagAssociations = _root + "Project/TagAssociations";
			CloudPDBList = _root + "Product/DBList";
			CloudProductQuery = _root + "Product/Query";
			ProfileCommonList = _root + "Profile/CommonList";
			ProfileList = _root + "Profile/List";
			ProfileInformation = _root + "Profile/Information";
			ProfileDownload = _root + "Profile/Download";
			ProfileUpload = _root + "Profile/Upload";
			ProfileUpload3rdPartyDefPrintProfile = _root + "Profile/Upload3rdPartyDefPrintProfile";
			ProfileDelete = _root + "Profile/Delete";
			ProfileGetShareToken = _root + "Profile/GetShareToken";
			ProfileAcceptShare = _root + "Profile/AcceptShare";
			ProfileAcceptShareWeb = _root + "MyProfile/AcceptShare";
			ProfileConvertMdbFile = _root + "Profile/ConvertMdbFile";
			WorksheetSend = _root + "worksheet/Send";
			LogUpload = _root + "Log/Upload";
			UsageStatUpload = _root + "Stat/Upload";
			UserToken = _root + "User/Token";
			UrlRedirect = _root + "User/Go";
			// The caller's list is kept as is rather than copied, so later changes to it show
			// through CloudSpecifyUrls.
			if (customUrls == null)
				_specifyUrls = new List<M2CloudSpecifyUrl>();
			else
				_specifyUrls = customUrls;
		}

		/// <summary>
		/// Built from the root on each read, so it follows a root loaded by FromXml; with a null
		/// root it is just "UrlEntry".
		/// </summary>
		public string Entry
		{
			get { return _root + "UrlEntry"; }
		}

		/// <summary>
		/// Starts true; nothing in this class reads or clears it.
		/// </summary>
		public bool IsDirty
		{
			get { return _dirty; }
			set { _dirty = value; }
		}

		/// <summary>
		/// Maps uppercased names to URLs. Every URL property except Entry and UserThirdPartyLogin
		/// reads and writes here, and this dictionary is what FromXml and ToXml persist.
		/// </summary>
		private Dictionary<string, string> _urls = new Dictionary<string, string>();

		private bool _dirty = true;

		/// <summary>
		/// Trims and uppercases the name, so " userLogin" and "UserLogin" hit the same entry. A
		/// null key returns null, but a name never stored throws KeyNotFoundException from the
		/// indexer. After the protected constructor, every URL getter therefore throws until
		/// FromXml or CopyUrlsFrom has filled the dictionary.
		/// </summary>
		private string GetUrl(string key)
		{
			if (key == null)
				return null;
			key = key.Trim();
			return _urls[key.ToUpper()];
		}

		/// <summary>
		/// Normalizes the key the same way as GetUrl and overwrites any existing entry; a null key
		/// is ignored.
		/// </summary>
		private void SetUrl(string key, string value)
		{
			if (key == null)
				return;
			key = key.Trim();
			_urls[key.ToUpper()] = value;
		}

		/// <summary>
		/// The public constructors replace this list; the protected constructor keeps this empty
		/// one for FromXml to fill.
		/// </summary>
		private List<M2CloudSpecifyUrl> _specifyUrls = new List<M2CloudSpecifyUrl>();

		/// <summary>
		/// Leaves the root null and the dictionary empty, so URL getters only work after FromXml or
		/// CopyUrlsFrom.
		/// </summary>
		protected M2CloudUrls() { }

		public string OpenM2Url
		{
			get { return GetUrl("OpenM2Url"); }
			set { SetUrl("OpenM2Url", value); }
		}

		public string UserRegister
		{
			get { return GetUrl("UserRegister"); }
			set { SetUrl("UserRegister", value); }
		}

		public string UserLogin
		{
			get { return GetUrl("UserLogin"); }
			set { SetUrl("UserLogin", value); }
		}

		public string ThirdPartyLogin
		{
			get { return GetUrl("ThirdPartyLogin"); }
			set { SetUrl("ThirdPartyLogin", value); }
		}

		/// <summary>
		/// Computed from the root on every read rather than stored. Unlike ThirdPartyLogin, it
		/// ignores values loaded or set in the dictionary, though both start from the same path.
		/// </summary>
		public string UserThirdPartyLogin
		{
			get { return _root + "User/ThirdPartyLogin"; }
		}

		/// <summary>
		/// Stored under the key UserIsLogin rather than the property name, and saved XML and
		/// CopyUrlsFrom carry it under that key.
		/// </summary>
		public string UserIsLogined
		{
			get { return GetUrl("UserIsLogin"); }
			set { SetUrl("UserIsLogin", value); }
		}

		public string UserIsThirdPartyAdmin
		{
			get { return GetUrl("UserIsThirdPartyAdmin"); }
			set { SetUrl("UserIsThirdPartyAdmin", value); }
		}

		public string UserSurvey
		{
			get { return GetUrl("UserSurvey"); }
			set { SetUrl("UserSurvey", value); }
		}

		public string LicenseList
		{
			get { return GetUrl("LicenseList"); }
			set { SetUrl("LicenseList", value); }
		}

		public string TrialLicenseList
		{
			get { return GetUrl("TrialLicenseList"); }
			set { SetUrl("TrialLicenseList", value); }
		}

		public string LicenseTrialUse
		{
			get { return GetUrl("LicenseTrialUse"); }
			set { SetUrl("LicenseTrialUse", value); }
		}

		public string LicenseActivate
		{
			get { return GetUrl("LicenseActivate"); }
			set { SetUrl("LicenseActivate", value); }
		}

		public string LicenseDeactivate
		{
			get { return GetUrl("LicenseDeactivate"); }
			set { SetUrl("LicenseDeactivate", value); }
		}

		public string LicenseUpdate
		{
			get { return GetUrl("LicenseUpdate"); }
			set { SetUrl("LicenseUpdate", value); }
		}

		public string LicensePurchase
		{
			get { return GetUrl("LicensePurchase"); }
			set { SetUrl("LicensePurchase", value); }
		}

		public string IOSLicensePurchase
		{
			get { return GetUrl("IOSLicensePurchase"); }
			set { SetUrl("IOSLicensePurchase", value); }
		}

		public string IOSPurchaseSubscription
		{
			get { return GetUrl("IOSPurchaseSubscription"); }
			set { SetUrl("IOSPurchaseSubscription", value); }
		}

		public string IOSPurchaseSubscriptions
		{
			get { return GetUrl("IOSPurchaseSubscriptions"); }
			set { SetUrl("IOSPurchaseSubscriptions", value); }
		}

		public string IOSPurchaseRestore
		{
			get { return GetUrl("IOSPurchaseRestore"); }
			set { SetUrl("IOSPurchaseRestore", value); }
		}

		public string IOSStoragePurchase
		{
			get { return GetUrl("IOSStoragePurchase"); }
			set { SetUrl("IOSStoragePurchase", value); }
		}

		public string AppUpdateVersions
		{
			get { return GetUrl("AppUpdateVersions"); }
			set { SetUrl("AppUpdateVersions", value); }
		}

		public string IsDeviceActive
		{
			get { return GetUrl("IsDeviceActive"); }
			set { SetUrl("IsDeviceActive", value); }
		}

		public string ProjectList
		{
			get { return GetUrl("ProjectList"); }
			set { SetUrl("ProjectList", value); }
		}

		public string ProjectInformation
		{
			get { return GetUrl("ProjectInformation"); }
			set { SetUrl("ProjectInformation", value); }
		}

		public string ProjectDownload
		{
			get { return GetUrl("ProjectDownload"); }
			set { SetUrl("ProjectDownload", value); }
		}

		public string ProjectUpload
		{
			get { return GetUrl("ProjectUpload"); }
			set { SetUrl("ProjectUpload", value); }
		}

		public string ProjectDelete
		{
			get { return GetUrl("ProjectDelete"); }
			set { SetUrl("ProjectDelete", value); }
		}

		public string ProjectArchive
		{
			get { return GetUrl("ProjectArchive"); }
			set { SetUrl("ProjectArchive", value); }
		}

		public string ProjectGetShareToken
		{
			get { return GetUrl("ProjectGetShareToken"); }
			set { SetUrl("ProjectGetShareToken", value); }
		}

		public string ProjectAcceptShare
		{
			get { return GetUrl("ProjectAcceptShare"); }
			set { SetUrl("ProjectAcceptShare", value); }
		}

		public string ProjectAcceptShareWeb
		{
			get { return GetUrl("ProjectAcceptShareWeb"); }
			set { SetUrl("ProjectAcceptShareWeb", value); }
		}

		/// <summary>
		/// Stored under the key WebViewerUrl rather than the property name.
		/// </summary>
		public string ProjectWebViewerUrl
		{
			get { return GetUrl("WebViewerUrl"); }
			set { SetUrl("WebViewerUrl", value); }
		}

		public string CloudPDBList
		{
			get { return GetUrl("CloudPDBList"); }
			set { SetUrl("CloudPDBList", value); }
		}

		public string CloudProductQuery
		{
			get { return GetUrl("CloudProductQuery"); }
			set { SetUrl("CloudProductQuery", value); }
		}

		public string ProfileCommonList
		{
			get { return GetUrl("ProfileCommonList"); }
			set { SetUrl("ProfileCommonList", value); }
		}

		public string ProfileList
		{
			get { return GetUrl("ProfileList"); }
			set { SetUrl("ProfileList", value); }
		}

		public string ProfileInformation
		{
			get { return GetUrl("ProfileInformation"); }
			set { SetUrl("ProfileInformation", value); }
		}

		public string ProfileDownload
		{
			get { return GetUrl("ProfileDownload"); }
			set { SetUrl("ProfileDownload", value); }
		}

		public string ProfileUpload
		{
			get { return GetUrl("ProfileUpload"); }
			set { SetUrl("ProfileUpload", value); }
		}

		public string ProfileUpload3rdPartyDefPrintProfile
		{
			get { return GetUrl("ProfileUpload3rdPartyDefPrintProfile"); }
			set { SetUrl("ProfileUpload3rdPartyDefPrintProfile", value); }
		}

		public string ProfileDelete
		{
			get { return GetUrl("ProfileDelete"); }
			set { SetUrl("ProfileDelete", value); }
		}

		public string ProfileGetShareToken
		{
			get { return GetUrl("ProfileGetShareToken"); }
			set { SetUrl("ProfileGetShareToken", value); }
		}

		public string ProfileAcceptShare
		{
			get { return GetUrl("ProfileAcceptShare"); }
			set { SetUrl("ProfileAcceptShare", value); }
		}

		public string ProfileAcceptShareWeb
		{
			get { return GetUrl("ProfileAcceptShareWeb"); }
			set { SetUrl("ProfileAcceptShareWeb", value); }
		}

		public string ProfileConvertMdbFile
		{
			get { return GetUrl("ProfileConvertMdbFile"); }
			set { SetUrl("ProfileConvertMdbFile", value); }
		}

		public string WorksheetSend
		{
			get { return GetUrl("WorksheetSend"); }
			set { SetUrl("WorksheetSend", value); }
		}

		public string LogUpload
		{
			get { return GetUrl("LogUpload"); }
			set { SetUrl("LogUpload", value); }
		}

		public string UsageStatUpload
		{
			get { return GetUrl("UsageStatUpload"); }
			set { SetUrl("UsageStatUpload", value); }
		}
		public string UserToken
		{
			get { return GetUrl("UserToken"); }
			set { SetUrl("UserToken", value); }
		}

		public string UrlRedirect
		{
			get { return GetUrl("UrlRedirect"); }
			set { SetUrl("UrlRedirect", value); }
		}

		public string ProjectTags
		{
			get { return GetUrl("ProjectTags"); }
			set { SetUrl("ProjectTags", value); }
		}

		public string ProjectTagAssociations
		{
			get { return GetUrl("ProjectTagAssociations"); }
			set { SetUrl("ProjectTagAssociations", value); }
		}

		/// <summary>
		/// Exposes the live list, so items added through this property are saved by ToXml and
		/// copied by CopyUrlsFrom.
		/// </summary>
		public IList<M2CloudSpecifyUrl> CloudSpecifyUrls
		{
			get { return _specifyUrls; }
		}

		/// <summary>
		/// The root is read after the URLs and does not rebuild them; it affects only Entry and
		/// UserThirdPartyLogin.
		/// </summary>
		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{

			XmlToolkit.FromChildElementDictString(xmlEle, cnt, "urls", _urls, true);
			XmlToolkit.FromChildElement<M2CloudSpecifyUrl>(xmlEle, cnt, "specifyUrls", _specifyUrls);
			_root = XmlToolkit.GetAttribute(xmlEle, "root");
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.ToChildElementDictString(xmlEle, cnt, "urls", _urls);
			XmlToolkit.ToChildElement<M2CloudSpecifyUrl>(xmlEle, cnt, "specifyUrls", _specifyUrls);
			XmlToolkit.SetAttribute(xmlEle, "root", _root);
		}

		/// <summary>
		/// Trimmed and slash-terminated by the public constructors, but taken verbatim from the
		/// root attribute by FromXml.
		/// </summary>
		private string _root;

		/// <summary>
		/// Skips null and self. Entries from rhs overwrite same-named ones here, while names
		/// present only here survive. The extra-link list is replaced by a new list holding rhs's
		/// items, so later adds to either list stay separate. The root and IsDirty are not copied.
		/// </summary>
		public void CopyUrlsFrom(M2CloudUrls rhs)
		{
			if (rhs == null || rhs == this)
				return;
			foreach (KeyValuePair<string, string> item in rhs._urls)
				_urls[item.Key] = item.Value;
			_specifyUrls = new List<M2CloudSpecifyUrl>(rhs._specifyUrls);
		}
	}
}
