/*
 * Declares two attributes: one tags license classes with an application id, the other tags their
 * boolean properties with a function name. Each carries a description, and the function tag also
 * carries whether the function starts switched off. Each attribute keeps its values in a small
 * struct and exposes a copy of it through AppInfo or FunInfo. The M2 Stone class reuses the
 * Windows license's function properties under its own application id.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.M2CloudData;
using System.Xml.Serialization;
using Gartatec.Util;

namespace Gartatec.M2CloudClient
{
    public struct LicenseAppInfo
    {
        private string _appId;
        private string _desc;
        public string AppId
        {
            get { return _appId; }
            set { _appId = value; }
        }
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class LicenseAppAttribute : Attribute
    {
        /// <summary>
        /// Because the struct is copied on return, AppInfo hands out a snapshot, and later Desc
        /// changes do not reach it.
        /// </summary>
        LicenseAppInfo _info = new LicenseAppInfo();
        public LicenseAppAttribute(string appId)
        {
            // Trimming first means an id made only of whitespace is rejected; a null id throws
            // NullReferenceException from Trim before the check runs.
            appId = appId.Trim();
            if (string.IsNullOrEmpty(appId))
                throw new ArgumentException();
            _info.AppId = appId;
        }

        public string ApplicationId
        {
            get { return _info.AppId; }            
        }

        public string Desc
        {
            get { return _info.Desc; }
            set { _info.Desc = value; }
        }

        public LicenseAppInfo AppInfo
        {
            get { return _info; }
        }
    }

    public struct LicenseFunInfo
    {
        private string _name;
        private string _desc;
        private bool _isDefaultOff;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public bool IsDefaultOff
        {
            get { return _isDefaultOff; }
            set { _isDefaultOff = value; }
        }
    }
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited =true)]
    public sealed class LicenseFunAttribute : Attribute
    {
        LicenseFunInfo _info;
        public LicenseFunAttribute(string name)
        {
            // Same validation as the application id: blank names raise ArgumentException and null
            // names fail in Trim.
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException();
            _info.Name = name;
        }

        public string Name
        {
            get { return _info.Name; }
        }

        public string Desc
        {
            get { return _info.Desc; }
            set { _info.Desc = value; }
        }

        /// <summary>
        /// Set through the named argument on the tag; a tag that omits it keeps the struct default,
        /// false.
        /// </summary>
        public bool IsDefaultOff
        {
            get { return _info.IsDefaultOff; }
            set { _info.IsDefaultOff = value; }
        }

        public LicenseFunInfo FunInfo
        {
            get { return _info; }
        }
    }

    /// <summary>
    /// LicenseAppAttribute is not inherited, so reading attributes on this type yields only this id
    /// and not the base class's M2_Win.
    /// </summary>
    [LicenseApp("M2Ctp_Win", Desc = "M2 Stone for Windows")]
    class M2CtpLicenseWin : M2LicenseWin, IM2CtpWinLicense
    {
        public M2CtpLicenseWin(IM2License licData)
            : base(licData)
        { 
        }
    }
}
