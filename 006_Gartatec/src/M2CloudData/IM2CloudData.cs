/*
 * Shared data contracts for cloud content: enums for app type, login provider, tree tag kind and
 * URI actions, plus the sync metadata that each cloud item carries. ICloudSyncMeta holds identity,
 * revision, ownership, timestamps, local-change and conflict fields. ICloudSyncMetas wraps one
 * such record, and the project and HTML form variants add their own info objects. IM2License and
 * the two license data types describe licenses on the client side.
 */
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Gartatec.Fep.Model;

namespace Gartatec.M2CloudData
{
    public enum M2CloudTreeTagType { ProjectTag, ProjectFolder }

    public enum M2AppType { FloorCovering, CounterTop, TheMeasurePro, RenoPlan }

    public enum M2LoginType { Self, Facebook, Google, Apple }

    public enum M2CloudSpecifyUrlType
    {
        Project,
        ProductDatabase
    }

    /// <summary>
    /// Unknown is -1 and None is 0. Login is set to 1 and the rest count up by one from there, so
    /// AcceptProjectShare is 2 and ProjectAccess is 6.
    /// </summary>
    public enum M2UriAction
    {
        Unknown = -1,
        None = 0,
        Login = 1,
        AcceptProjectShare,
        AcceptPDBShare,
        AcceptHtmlFormShare,
        AcceptPrintTemplateShare,
        ProjectAccess,
    }

    /// <summary>
    /// SyncedTime is nullable, unlike CreatedTime and ModifiedTime. The three Conflicted fields
    /// hold a cloud id, a local id and an index.
    /// </summary>
    public interface ICloudSyncMeta : IXmlable, INotifyPropertyChanged
    {
        string Id { get; set; }

        string Name { get; set; }

        string Tags { get; set; }

        int Revision { get; set; }

        bool IsInCloud { get; }

        string Owner { get; set; }

        [Obsolete("Replaced by IsReadOnly")]
        bool IsWriteExclusive { get; }

        bool IsReadOnly { get; set; }

        string Creator { get; set; }

        DateTime CreatedTime { get; set; }

        string Modifier { get; set; }

        DateTime ModifiedTime { get; set; }

        bool IsModified { get; set; }

        DateTime? SyncedTime { get; set; }

        string ConflictedCloudId { get; set; }

        string ConfilctedLocalId { get; set; }

        int ConflictedIndex { get; set; }

        long FileLength { get; set; }

        bool IsArchived { get; set; }

        bool IsDeleted { get; set; }

        bool NeedUpdate { get; set; }
    }

    public interface ICloudSyncMetas : IXmlZipSubContents
    {
        ICloudSyncMeta CloudSyncMeta { get; }
    }

    public interface IProjectMetas : ICloudSyncMetas
    {
        IProjectInfo ProjectInfo { get; }
    }

    public interface IHtmlFormMetas : ICloudSyncMetas
    {
        IHtmlFormInfo HtmlFormInfo { get; }
    }

    /// <summary>
    /// Recursive: Children holds further ICloudTreeTag nodes, so tags and folders (see
    /// M2CloudTreeTagType) form a tree.
    /// </summary>
    public interface ICloudTreeTag : IXmlable, INotifyPropertyChanged
    {
        string Name { get; set; }

        IEnumerable<ICloudTreeTag> Children { get; }
    }

    /// <summary>
    /// Maps one project to many tags but only a single folder.
    /// </summary>
    public interface IProjectMiscMap : IXmlable, INotifyPropertyChanged
    {
        string ProjectId { get; set; }

        IEnumerable<string> Tags { get; }

        string Folder { get; set; }
    }

    public interface IM2User : IXmlable
    {
        string UserAccount { get; set; }
    }

    /// <summary>
    /// Functions is a string-keyed dictionary, edited through HasFunction, AddFunction,
    /// RemoveFunction and ClearFunctions. LicenseContent is read-only, while Signature can be set.
    /// </summary>
    public interface IM2License : IXmlable
    {
        string InstanceId { get; set; }

        string UserId { get; set; }

        string DeviceId { get; set; }

        string ApplicationId { get; set; }

        string LicenseName { get; set; }

        string AliasName { get; set; }

        bool IsTrial { get; set; }

        int MaxConcurrentCount { get; set; }

        bool IsDisabled { get; set; }

        string DisableDesc { get; set; }

        bool IsFloating { get; set; }

        bool IsSubscribed { get; set; }

        DateTime ActivatedTime { get; set; }

        DateTime Expiration { get; set; }

        DateTime LastServerTime { get; set; }

        IDictionary<string, string> Functions { get; }

        bool HasFunction(string key);

        void ClearFunctions();

        bool AddFunction(string key);

        bool RemoveFunction(string key);

        string LicenseContent { get; }

        string Signature { get; set; }
    }

    public interface IUserLicenseData : IXmlable
    {
        string InstanceId { get; set; }

        string LicenseName { get; set; }

        string AliasName { get; set; }

        DateTime Expiration { get; set; }

        bool IsActived { get; set; }

        string ActivedDeviceName { get; set; }

        string ActivedDeviceId { get; set; }
    }

    public interface ITrialLicenseData : IXmlable
    {
        string LicenseId { get; set; }

        string LicenseName { get; set; }

        string AliasName { get; set; }

        string DescHtml { get; set; }

        bool IsInUse { get; set; }
    }
}
