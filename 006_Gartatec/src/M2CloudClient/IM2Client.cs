/*
 * Declares the contracts a client app uses to work with the M2 cloud: identity and device
 * properties, login and license calls, and list, information, download, upload, share and sync
 * calls for projects, product databases, HTML forms, print templates, bids and settings. IM2Client
 * exposes the local managers through its License, ProfileMgr, ProjectMgr and TagMgr properties, so
 * cloud calls and local storage are reached from one object. Most cloud calls return a bool and
 * hand back a message through an out string. The license interfaces form a chain from
 * IM2LicenseClient through IM2FepWinLicense to one interface per platform, and each level adds
 * feature switches.
 */
using Gartatec.Measurement;
using Gartatec.Print;
using Gartatec.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.M2CloudData;

#pragma warning disable 618
#region namespace Gartatec.M2CloudClient
namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Names six kinds of cloud content, and each kind has its own group of Cloud list,
    /// information, download and sync methods in IM2Client.
    /// </summary>
    public enum M2SyncType { Project, Setting, ProductDB, HtmlForm, PrintTemplate, Bid }

    /// <summary>
    /// Bit flags passed to CloudGetWebViewerUrl and combined with |. For example, ShowQty |
    /// ShowBlueprint is 1 + 8 = 9. All is 0xFFFF, which sets the low sixteen bits and so covers
    /// every flag up to 1 &lt;&lt; 15.
    /// </summary>
    [Flags]
    public enum WebViewerOptions
    {
        None = 0,
        ShowQty = 1,
        ShowAreaPerimeter = 1 << 1,
        ShowDimensions = 1 << 2,
        ShowBlueprint = 1 << 3,
        All = 0xFFFF
    }
}
#endregion
namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Sizes accepted by IM2ProfileMgr.GetShapeHtmlFormUrl together with a ShapeType.
    /// </summary>
    public enum HtmlFormSize { Normal, Middle, Slight, dp280x190 }

    /// <summary>
    /// The identity and path properties are read-write, while License, the managers, M2Id, Password
    /// and the login state are read-only.
    /// </summary>
    public interface IM2Client : Gartatec.Xmlable.IXmlable
    {
        M2AppType ApplicationType { get; set; }

        string ProjectFileExtension { get; set; }

        string ApplicationId { get; set; }

        string DeviceId { get; set; }

        string DeviceName { get; set; }

        string DeviceInfo { get; set; }

        string Platform { get; set; }

        string Version { get; set; }

        string CoreVersion { get; set; }

        string Culture { get; set; }

        /// <summary>
        /// The host supplies this store, and license data passes through it as a single string in
        /// both directions.
        /// </summary>
        IUserLicDataStore LicDataStore { get; set; }

        string ClientRootPath { get; set; }

        string InstancePath { get; set; }

        string ServerRootUrl { get; set; }

        /// <summary>
        /// Returns whether the URLs were updated. timeout is nullable, so a caller may pass null
        /// instead of a value.
        /// </summary>
        bool UpdateUrls(int? timeout);

        IM2LicenseClient License { get; }

        IM2ProfileMgr ProfileMgr { get; }

        IM2ProjectMgr ProjectMgr { get; }

        IM2ProjectTagMgr TagMgr { get; }

        string M2Id { get; }

        /// <summary>
        /// Raised for changes to M2Id. ReloadM2IdData sits beside it as the call that re-reads the
        /// data behind M2Id.
        /// </summary>
        event EventHandler M2IdChanged;

        void ReloadM2IdData();

        string Password { get; }

        void LogOutAndQuit();

        bool CloudIsLogined { get; }

        /// <summary>
        /// Call form of CloudIsLogined that also returns a message and a logOutQuit flag.
        /// CloudUpdateLicense reports the same flag, and LogOutAndQuit is the member that acts on
        /// it.
        /// </summary>
        bool IsCloudLogined(out string msg, out bool logOutQuit);

        bool CloudIsThirdPartyAdmin { get; }

        bool CloudUpload3rdPartyDefPrintProfile(string defName, string path, out string msg);

        bool CloudRegister(string email, string psw, string firstName, string lastName, string phone,
            string businessName, string howFind, bool importPlan, bool demoRequest, out string msg);

        /// <summary>
        /// isNeedSurvey is reported on login, and CloudPostUserSurvey is the member that takes
        /// survey answers as JSON.
        /// </summary>
        bool CloudLogin(string userId, string psw, out bool isNeedSurvey, out string msg);

        /// <summary>
        /// Takes the provider as a free string name. CloudThirdPartyLogin below takes it as an
        /// M2LoginType (Self, Facebook, Google or Apple) instead.
        /// </summary>
        bool ThirdPartyLogin(string name, string email, string userId, string userName, string token, out string msg);

        bool CloudThirdPartyLogin(M2LoginType type, string token, string userId, string userEmail, string userName, out string msg);

        string CloudPurchaseUrl { get; }

        IList<M2CloudSpecifyUrl> CloudSpecifyUrls { get; }

        /// <summary>
        /// Resolves one of the entries in CloudSpecifyUrls for a given id into a URL string.
        /// </summary>
        string CloudGetSpecifyUrlValue(M2CloudSpecifyUrl specifyObj, string id);

        /// <summary>
        /// The caller passes the list that receives the license entries, and only success and a
        /// message come back.
        /// </summary>
        bool CloudGetUserLicenseDatas(IList<IUserLicenseData> datas, out string msg);

        /// <summary>
        /// Works like CloudGetUserLicenseDatas, and also reports through hasNonTrial whether the
        /// user has a license that is not a trial.
        /// </summary>
        bool CloudGetTrialLicenseDatas(IList<ITrialLicenseData> datas, out bool hasNonTrial, out string msg);

        bool CloudGetTrialLicense(string licenseId, out string msg);

        bool CloudActivateLicense(string instanceId, out string msg);

        bool CloudDeactivateLicense(string instanceId, out string msg);

        /// <summary>
        /// Besides the message and the logOutQuit flag, this returns a nullable interval, which can
        /// be null when no interval is given.
        /// </summary>
        bool CloudUpdateLicense(out string msg, out bool logOutQuit, out TimeSpan? updateInterval);


        /// <summary>
        /// Unlike most calls here, the purchase and restore calls return a string, while the
        /// message still comes back in msg.
        /// </summary>
        string CloudPurchaseLicense(Stream metadata, string appleId, decimal amount, string currencyCode, out string msg);

        string CloudPurchaseRestore(Stream metadata, string appleId, out string msg);

        bool CloudPurchaseSubscriptions(List<AppleSubscriptionInfo> appleSubscriptionInfos, out string msg);

        /// <summary>
        /// Looks up one subscription by transaction id and returns its AppleSubscriptionInfo
        /// through an out parameter.
        /// </summary>
        bool CloudPurchaseSubscription(string orginalTransactionId, out AppleSubscriptionInfo appleSubscriptionInfo, out string msg);

        bool CloudPurchaseStorage(Stream metadata, string appleId, decimal amount, string currencyCode, out string msg);

        bool CloudGetAppUpdateVersions(IList<M2AppVersion> versions, bool acceptHtml, out string msg);

        bool CloudIsDeviceActive(out string msg);

        /// <summary>
        /// DataTransfered, MessageSent and CloudSyncing let callers observe transfers, sent
        /// messages and syncing, each through its own EventArgs type.
        /// </summary>
        event EventHandler<M2DataTransferedEventArgs> DataTransfered;

        event EventHandler<M2MessageSentEventArgs> MessageSent;

        event EventHandler<M2CloudSyncingEventArgs> CloudSyncing;

        /// <summary>
        /// fromTime may be null. Entries go into the caller's list, and the server time comes back
        /// in serverTime. The PDB, HTML form, print template, bid and setting list calls share this
        /// shape.
        /// </summary>
        bool CloudProjectList(DateTime? fromTime, IList<ICloudSyncMeta> prjs, out DateTime serverTime, out string msg);

        bool CloudProjectInformation(string prjId, out ICloudSyncMeta prjSyncMeta, out string msg);

        /// <summary>
        /// Download and upload take a token and a local file path. Upload also returns the item's
        /// updated sync meta.
        /// </summary>
        bool CloudProjectDownload(string prjId, string token, string path, out string msg);

        bool CloudProjectUpload(string prjId, string token, string path, out ICloudSyncMeta prjSyncMeta, out string msg);

        bool CloudProjectDelete(string prjId, out string msg);

        void CloudSyncProjectTags();

        /// <summary>
        /// Syncs all projects and reports a message. The single-project form below returns only a
        /// bool, and CloudIsProjectNeedSync asks whether one project needs syncing.
        /// </summary>
        bool CloudSyncProjects(out string msg);

        bool CloudSyncProject(string prjId);

        bool CloudIsProjectNeedSync(string prjId);

        /// <summary>
        /// Returns two forms of the share link, an app URI and a web URL.
        /// </summary>
        bool CloudGetProjectShareUri(string prjId, out string m2AppUri, out string webUrl, out string msg);

        bool CloudAcceptProjectShare(string prjId, string token, out string msg);

        /// <summary>
        /// Share links can be accepted either by id and token or by a parsed M2UriScheme. The same
        /// pair exists for PDBs, HTML forms and print templates.
        /// </summary>
        bool CloudAcceptSyncProjectShare(M2UriScheme uri, out string msg);

        /// <summary>
        /// options comes after the out parameters and has no default, so every caller must pass a
        /// WebViewerOptions value.
        /// </summary>
        bool CloudGetWebViewerUrl(string prjId, out string url, out string msg, WebViewerOptions options);


        bool CloudM2CloudPDBList(IList<M2CloudProductDB> pdbs, out string msg);

        /// <summary>
        /// Paged query: pageSize and pageIndex select the page, and total is nullable, so it can
        /// come back with no count.
        /// </summary>
        bool CloudM2CloudPDBQuery(IList<Production.ProductTexter> prods, string source, string para, string terms, int pageSize, int pageIndex, out int? total, out string msg);

        /// <summary>
        /// The Common list variants sit beside the plain lists for PDBs, print templates and bids,
        /// with the same parameters.
        /// </summary>
        bool CloudPDBCommonList(DateTime? fromTime, IList<ICloudSyncMeta> pdbs, out DateTime serverTime, out string msg);

        bool CloudPDBList(DateTime? fromTime, IList<ICloudSyncMeta> pdbs, out DateTime serverTime, out string msg);

        bool CloudPDBInformation(string prjId, out ICloudSyncMeta pdbSyncMeta, out string msg);

        bool CloudPDBDownload(string pdbId, out string msg);

        bool CloudPDBUpload(string pdbId, out ICloudSyncMeta pdbSyncMeta, out string msg);

        bool CloudPDBDelete(string pdbId, out string msg);

        /// <summary>
        /// Converts a local mdb file into a PDB at destPdb. It is not a cloud call, but it follows
        /// the same bool-and-message shape.
        /// </summary>
        bool ConvertMdbFile(string mdbFile, string destPdb, out string msg);

        bool CloudSyncPDBs(out string msg);

        bool CloudSyncPDB(string pdbId);

        bool CloudIsPDBNeedSync(string pdbId);

        bool CloudGetPDBShareUri(string pdbId, out string m2AppUri, out string webUrl, out string msg);

        bool CloudAcceptPDBShare(string pdbId, string token, out string msg);

        bool CloudAcceptSyncPDBShare(M2UriScheme uri, out string msg);


        bool CloudHtmlFormList(DateTime? fromTime, IList<ICloudSyncMeta> forms, out DateTime serverTime, out string msg);

        bool CloudHtmlFormInformation(string formId, out ICloudSyncMeta formSyncMeta, out string msg);

        bool CloudHtmlFormDownload(string formId, out string msg);

        bool CloudSyncHtmlForms(out string msg);

        bool CloudSyncHtmlForm(string formId);

        bool CloudAcceptHtmlFormShare(string formId, string token, out string msg);

        bool CloudAcceptSyncHtmlFormShare(M2UriScheme uri, out string msg);


        bool CloudPrintTemplateList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg);

        bool CloudPrintTemplateCommonList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg);

        bool CloudPrintTemplateInformation(string prtId, out ICloudSyncMeta prtSyncMeta, out string msg);

        bool CloudPrintTemplateDownload(string prtId, out string msg);

        bool CloudSyncPrintTemplates(out string msg);

        bool CloudSyncPrintTemplate(string prtId);

        bool CloudAcceptPrintTemplateShare(string prtId, string token, out string msg);

        bool CloudAcceptSyncPrintTemplateShare(M2UriScheme uri, out string msg);


        bool CloudBidList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg);

        bool CloudBidCommonList(DateTime? fromTime, IList<ICloudSyncMeta> prts, out DateTime serverTime, out string msg);

        bool CloudBidInformation(string prtId, out ICloudSyncMeta formSyncMeta, out string msg);

        bool CloudBidDownload(string prtId, out string msg);

        bool CloudSyncBid(out string msg);


        bool CloudSettingList(DateTime? fromTime, IList<ICloudSyncMeta> settings, out DateTime serverTime, out string msg);

        bool CloudSettingInformation(string settingId, out ICloudSyncMeta settingMeta, out string msg);

        bool CloudSettingDownload(string settingId, out string msg);

        bool CloudSettingUpload(string settingId, out ICloudSyncMeta settingMeta, out string msg);

        bool CloudSyncSettings(out string msg);

        bool CloudDownloadSettings(out string msg);

        /// <summary>
        /// Download and upload of all settings are offered apart from CloudSyncSettings, so a
        /// caller can move settings in one direction only.
        /// </summary>
        bool CloudUploadSettings(out string msg);


        /// <summary>
        /// The profile, log and usage-stat uploads take an optional nullable timeout that defaults
        /// to null.
        /// </summary>
        bool CloudSyncProfiles(out string msg, int? timeOut = null);

        bool CloudUploadLogs(string logFolder, int? timeOut = null);

        bool CloudUploadUsageStat(int? timeOut = null);

        bool CloudPostUserSurvey(string jsonData, out string msg);
    }

    /// <summary>
    /// Local store for content other than projects: product databases, HTML forms, print templates,
    /// bids, settings and usage statistics. Product DBs, HTML forms, print templates and bids each
    /// keep their own nullable last-sync time.
    /// </summary>
    public interface IM2ProfileMgr
    {
        string ProfileFolder { get; set; }

        /// <summary>
        /// Cloud product DBs are a separate list from the local ProductDBs, and each list has its
        /// own change event.
        /// </summary>
        IList<M2CloudProductDB> CloudProductDBs { get; }

        event EventHandler CloudProductDBsChanged;

        void OnCloudProductDBsChanged();

        DateTime? PDBsLastSyncTime { get; set; }


        IEnumerable<IProductDBMetas> ProductDBs { get; }

        IProductDBMetas GetProductDB(string id);

        /// <summary>
        /// dirty is a nullable bool that defaults to true, so callers can pass true, false or null.
        /// SavePrintTemplateMetas uses the same signature.
        /// </summary>
        bool SaveProductDBMetas(string id, bool? dirty = true);

        Production.IProductDatabase NewProductDB(string name);

        Production.IProductDatabase LoadProductDB(string id);

        void SaveProductDB(Gartatec.Production.IProductDatabase doc);

        IProductDBMetas GetProductDBMetas(Gartatec.Production.IProductDatabase doc);

        /// <summary>
        /// Import comes in a path form and a Stream form, and the path export also takes an
        /// overwrite flag. The project manager follows the same pattern.
        /// </summary>
        IProductDBMetas ImportProductDB(string source);

        IProductDBMetas ImportProductDB(Stream source);

        bool ExportProductDB(string id, string targetPath, bool overwrite);

        bool ExportProductDB(string id, Stream target);

        bool DeleteProductDB(string id);

        bool RemoveProductDB(string id);

        event EventHandler ProductDBsChanged;

        void OnProductDBsChanged();


        DateTime? HtmlFormsLastSyncTime { get; set; }

        IEnumerable<IHtmlFormMetas> HtmlForms { get; }

        IHtmlFormMetas GetHtmlForm(string id);
        
        IHtmlForm LoadHtmlForm(string id);

        IHtmlForm ShapeHtmlForm { get; }

        /// <summary>
        /// Builds a URL for the shape form from a ShapeType and an HtmlFormSize.
        /// </summary>
        string GetShapeHtmlFormUrl(ShapeType type, HtmlFormSize size);

        event EventHandler HtmlFormsChanged;


        DateTime? PrintTemplateLastSyncTime { get; set; }

        IEnumerable<ICloudSyncMetas> PrintTemplates { get; }

        ICloudSyncMetas GetPrintTemplate(string id);

        bool SavePrintTemplateMetas(string id, bool? dirty = true);

        /// <summary>
        /// Besides the id, loading a print template takes a purpose string.
        /// </summary>
        Gartatec.Print.PrintDocument LoadPrintTemplate(string id, string purpose);

        ICloudSyncMetas ImportPrintTemplate(string source);

        ICloudSyncMetas ImportPrintTemplate(Stream source);

        bool RemovePrintTemplate(string id);


        DateTime? BidLastSyncTime { get; set; }

        IEnumerable<ICloudSyncMetas> Bids { get; }

        ICloudSyncMetas GetBid(string id);


        M2BidInfo BidInfo { get; }


        IList<IM2Setting> Settings { get; }

        IList<ICloudSyncMeta> LoadSettingMeta();

        string GetUserSettingPath(string settingId);

        /// <summary>
        /// Settings save and load either as an IM2Setting, which carries its own Id and Data, or as
        /// a bare IXmlZipable plus a setting id.
        /// </summary>
        bool SaveSetting(IM2Setting obj);

        bool SaveSetting(IXmlZipable xmlZip, string settingId);

        void LoadSetting(IM2Setting obj);

        void LoadSetting(IXmlZipable xmlZip, string settingId);

        void SaveSettings();

        void LoadSettings();

        bool ExportSettings(string target);

        void ImportSettings(string source);


        /// <summary>
        /// UsageStats holds the collection and CurUsageStat the current entry, both stored at
        /// UsageStatPath. IM2Client.CloudUploadUsageStat is the cloud side of this data.
        /// </summary>
        M2UsageStats UsageStats { get; }

        M2UsageStat CurUsageStat { get; }

        string UsageStatPath { get; }

        void SaveUsageStat();

        void LoadUsageStat();
    }

    /// <summary>
    /// Manages local projects with the same metas, import, export and change-event shape as the
    /// product DBs, plus archiving.
    /// </summary>
    public interface IM2ProjectMgr
    {
        string ProjectFolder { get; set; }

        DateTime? LastSyncTime { get; set; }

        IEnumerable<IProjectMetas> Projects { get; }

        IProjectMetas GetProject(string id);

        bool SaveProjectMetas(string id, bool? dirty = true);

        IModel NewProject(string name);

        IModel LoadProject(string id);

        string GetProjectPath(string id);

        /// <summary>
        /// backup is optional and defaults to null.
        /// </summary>
        bool SaveProject(IModel doc, string backup = null);

        IProjectMetas GetProjectMetas(IModel doc);

        IProjectMetas LoadProjectMetas(string file);

        IProjectMetas ImportFile(string source);

        IProjectMetas ImportFile(Stream source);

        bool ExportFile(string id, string targetPath, bool overwrite);

        bool ExportFile(string id, Stream target);

        bool DeleteProject(string id);

        /// <summary>
        /// CanProjectArchive is the check that pairs with ArchiveProject for the same id.
        /// </summary>
        bool CanProjectArchive(string id);

        bool ArchiveProject(string id);

        bool RemoveProject(string id);

        event EventHandler ProjectsChanged;
    }

    /// <summary>
    /// Tags are plain strings, and a project can carry several of them, as the string[] results and
    /// arguments show.
    /// </summary>
    public interface IM2ProjectTagMgr
    {
        IEnumerable<string> Tags { get; }

        bool AddTag(string name);

        bool RenameTag(string oldName, string newName);

        bool DeleteTag(string name);

        bool ExistTag(string name);

        bool IsTagBindProject(string name);

        string[] GetTagsById(IProjectMetas project);

        IEnumerable<IProjectMetas> GetProjectMetasByTag(string name);

        /// <summary>
        /// isOverwrite defaults to false.
        /// </summary>
        bool AssignTags(string projectId, string[] tags, bool isOverwrite = false);

        bool UnAssignTags(string projectId);
    }

    /// <summary>
    /// Folders form a tree through ICloudTreeTag.Children, and a project maps to at most one
    /// folder, because GetFolderById returns a single string.
    /// </summary>
    public interface IM2ProjectFolderMgr
    {
        IEnumerable<ICloudTreeTag> Folders { get; }

        /// <summary>
        /// parent defaults to null.
        /// </summary>
        bool AddFolder(string name, string parent = null);

        bool RenameFolder(string oldName, string newName);

        bool DeleteFolder(string name);

        bool ExistFolder(string name);

        bool IsFolderHasProjects(string name);

        bool MoveFolder(string name, string toParent);

        string GetFolderById(IProjectMetas project);

        IEnumerable<IProjectMetas> GetProjectMetasByFolder(string name);

        bool AssignFolder(string projectId, string name);

        bool UnAssignFolder(string projectId);
    }

    /// <summary>
    /// Adds validity checks on top of the license data itself. IsFileTrusted and
    /// IsInstanceDuplicated are the only settable flags here.
    /// </summary>
    public interface IM2LicenseClient : IM2License
    {
        bool IsBlank { get; }

        bool IsAppIdValid { get; }

        bool IsDeviceValid { get; }

        bool IsSignatureValid { get; }

        bool IsLicenseExpired { get; }

        bool IsFileTrusted { get; set; }

        bool IsInstanceDuplicated { get; set; }

        bool IsFloatingExpired { get; }

        bool IsLicensed { get; }

        /// <summary>
        /// Besides being an IM2License itself, the client exposes a separate IM2License as
        /// LicenseData.
        /// </summary>
        IM2License LicenseData { get; }

        /// <summary>
        /// Update sits beside the LicenseUpdated event that follows it.
        /// </summary>
        void Update();

        event EventHandler LicenseUpdated;

        bool IsViewOnly { get; }
    }

    public interface IM2FepWinLicense : IM2LicenseClient
    {
        bool IsPlanImageEnabled { get; }

        bool IsDistoEnabled { get; }
    }

    public interface IM2WinLicense : IM2FepWinLicense
    {
        bool IsCompanion { get; }

        bool IsTilePatternDesignEnabled { get; }

        bool IsTileReplacementEnabled { get; }

        bool IsRandomTilePatternEnabled { get; }

        bool IsEstimateByLayerEnabled { get; }

        bool IsEstimateByPhaseEnabled { get; }

        bool IsRoomDuplicationEnabled { get; }

        bool IsLayerDuplicationEnabled { get; }

        bool IsCADExportEnabled { get; }

        bool IsBatchPlanImportEnabled { get; }

        bool IsBatchPlanScaleSetUpEnabled { get; }

        bool IsStaggerCutEnabled { get; }

        bool IsRollAllocationEnabled { get; }

        bool IsTileGroutChartEnabled { get; }

        bool IsAutoTakeoffEnabled { get; }

        bool IsMultiTextureEnabled { get; }
    }

    /// <summary>
    /// The Android and iOS interfaces derive from IM2FepWinLicense, not from IM2WinLicense, so they
    /// declare their own copies of these four feature flags.
    /// </summary>
    public interface IM2DroidLicense : IM2FepWinLicense
    {
        bool IsEstimateByLayerEnabled { get; }

        bool IsRoomDuplicationEnabled { get; }

        bool IsLayerDuplicationEnabled { get; }

        bool IsCADExportEnabled { get; }
    }

    public interface IM2IOsLicense : IM2FepWinLicense
    {
        bool IsEstimateByLayerEnabled { get; }

        bool IsRoomDuplicationEnabled { get; }

        bool IsLayerDuplicationEnabled { get; }

        bool IsCADExportEnabled { get; }
    }

    /// <summary>
    /// Pairs a setting id with its IXmlZipable data, the same pair that the SaveSetting and
    /// LoadSetting overloads take separately.
    /// </summary>
    public interface IM2Setting
    {
        string Id { get; }

        IXmlZipable Data { get; }
    }

    public interface IUserLicDataStore
    {
        string LoadUserLicData();

        void SaveUserLicData(string data);
    }
}
