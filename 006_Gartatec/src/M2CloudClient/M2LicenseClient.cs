/*
 * Wraps an IM2License record and judges whether it grants use on this device. Most properties pass
 * straight through to the wrapped data, while signature validity and expiry are computed in Update
 * and cached, so they change only when Update or FromXml runs. Each Update raises LicenseUpdated
 * and a PropertyChanged for all properties. IsLicensed combines the cached results with live
 * checks of the application id, device id, floating lease and two externally set flags.
 */
using Gartatec.M2CloudData;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gartatec.M2CloudClient
{
    public abstract class M2LicenseClient : IM2LicenseClient, INotifyPropertyChanged
    {
        IM2License _data;
        bool _signatureValid;
        bool _expired;
        /// <summary>
        /// Defaults to true; Update never recomputes it, only the IsFileTrusted setter changes it.
        /// </summary>
        bool _fileTrusted = true;
        /// <summary>
        /// Defaults to false; changed only through the IsInstanceDuplicated setter.
        /// </summary>
        bool _instanceDuplidated = false;
        IEventHandlerMgr _LicenseUpdatedMgr = EventHandlerMgr.Create();

        public M2LicenseClient(IM2License data)
        {
            // Null is refused, and so is another client, so a client never wraps a client and
            // every pass-through reaches plain license data.
            if (data == null || data is M2LicenseClient) throw new ArgumentException();

            _data = data;
            // Computes the cached signature and expiry state at construction, which also raises
            // LicenseUpdated; no handlers can be attached yet.
            Update();
        }

        public IM2License LicenseData
        {
            get { return _data; }
        }

        public void Update()
        {
            _signatureValid = ClientCrypt.VerifyCloudSignature(_data);
            var time = DateTime.UtcNow;
            // The clock used is the later of local UTC time and the last server time, so setting
            // the device clock back can't make a license current again. Example: local 1 March,
            // last server time 10 March, expiration 5 March gives time 10 March, which is past 5
            // March, so the license is expired.
            if (time < _data.LastServerTime)
                time = _data.LastServerTime;
            _expired = time > _data.Expiration;
            OnLicenseUpdated();
        }

        public event EventHandler LicenseUpdated
        {
            add { _LicenseUpdatedMgr.AddHandler(value); }
            remove { _LicenseUpdatedMgr.RemoveHandler(value); }
        }
        protected void OnLicenseUpdated()
        {
            _LicenseUpdatedMgr.DeliverEvent(this, EventArgs.Empty);

            // Copied to a local so a handler removed on another thread between the check and the
            // call can't lead to a call through null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(null));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters below write straight into the wrapped data and don't call Update, so the cached
        /// signature and expiry state stays as it was until Update is called.
        /// </summary>
        public string InstanceId
        {
            get { return _data.InstanceId; }
            set { _data.InstanceId = value; }
        }

        public string UserId
        {
            get { return _data.UserId; }
            set { _data.UserId = value; }
        }

        public string DeviceId
        {
            get { return _data.DeviceId; }
            set { _data.DeviceId = value; }
        }

        public string ApplicationId
        {
            get { return _data.ApplicationId; }
            set { _data.ApplicationId = value; }
        }

        public string LicenseName
        {
            get { return _data.LicenseName; }
            set { _data.LicenseName = value; }
        }

        public string AliasName
        {
            get { return _data.AliasName; }
            set { _data.AliasName = value; }
        }

        public bool IsTrial
        {
            get { return _data.IsTrial; }
            set { _data.IsTrial = value; }
        }

        public int MaxConcurrentCount
        {
            get { return _data.MaxConcurrentCount; }
            set { _data.MaxConcurrentCount = value; }
        }

        public bool IsDisabled
        {
            get { return _data.IsDisabled; }
            set { _data.IsDisabled = value; }
        }

        public string DisableDesc
        {
            get { return _data.DisableDesc; }
            set { _data.DisableDesc = value; }
        }

        public bool IsFloating
        {
            get { return _data.IsFloating; }
            set { _data.IsFloating = value; }
        }

        public bool IsSubscribed
        {
            get { return _data.IsSubscribed; }
            set { _data.IsSubscribed = value; }
        }

        public DateTime ActivatedTime
        {
            get { return _data.ActivatedTime; }
            set { _data.ActivatedTime = value; }
        }

        public DateTime Expiration
        {
            get { return _data.Expiration; }
            set { _data.Expiration = value; }
        }

        public DateTime LastServerTime
        {
            get { return _data.LastServerTime; }
            set { _data.LastServerTime = value; }
        }

        public IDictionary<string, string> Functions
        {
            get { return _data.Functions; }
        }

        [LicenseFun("ViewOnly", Desc = "Viewer Version", IsDefaultOff = true)]
        public bool IsViewOnly
        {
            get { return HasFunction("ViewOnly"); }
        }

        public bool HasFunction(string key)
        {
            return _data.HasFunction(key);
        }
        public void ClearFunctions()
        {
            _data.ClearFunctions();
        }
        public bool AddFunction(string key)
        {
            return _data.AddFunction(key);
        }
        public bool RemoveFunction(string key)
        {
            return _data.RemoveFunction(key);
        }

        public string LicenseContent
        {
            get { return _data.LicenseContent; }
        }

        public string Signature
        {
            get { return _data.Signature; }
            set { _data.Signature = value; }
        }

        /// <summary>
        /// Reads into the wrapped data, then checks its signature and expiry again.
        /// </summary>
        public void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            _data.FromXml(xmlEle, cnt);
            Update();
        }

        public void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            _data.ToXml(xmlEle, cnt);
        }

        public bool IsBlank
        {
            get { return string.IsNullOrEmpty(_data.InstanceId); }
        }

        public bool IsAppIdValid
        {
            // Case-insensitive match against the running application's id; an empty stored id is
            // never valid.
            get { return !string.IsNullOrEmpty(_data.ApplicationId) && (string.Compare(M2ClientInfo.Instance.ApplicationId, _data.ApplicationId, true) == 0); }
        }

        public bool IsDeviceValid
        {
            // Same case-insensitive rule, against the current device id.
            get { return !string.IsNullOrEmpty(_data.DeviceId) && (string.Compare(M2ClientInfo.Instance.DeviceId, _data.DeviceId, true) == 0); }
        }

        public bool IsSignatureValid
        {
            get { return _signatureValid; }
        }

        public bool IsLicenseExpired
        {
            get { return _expired; }
        }

        public bool IsFileTrusted
        {
            get { return _fileTrusted; }
            set { _fileTrusted = value; }
        }

        public bool IsInstanceDuplicated
        {
            get { return _instanceDuplidated; }
            set { _instanceDuplidated = value; }
        }

        public bool IsFloatingExpired
        {
            get
            {
                // Unlike expiry, this uses the raw local clock: a floating license lapses 30
                // minutes after the last server time, so with a last server time of 12:00 UTC it
                // is expired at any time after 12:30; a non-floating license never is.
                return _data.IsFloating && (DateTime.UtcNow > _data.LastServerTime + new TimeSpan(0, 30, 0));
            }
        }

        public bool IsLicensed
        {
            get
            {
                // All nine checks must pass; && stops at the first failure, so later getters
                // aren't evaluated. The signature and expiry terms use the cached values from the
                // last Update.
                return !IsBlank && !IsDisabled && !IsLicenseExpired && IsAppIdValid && IsDeviceValid && IsFileTrusted && !IsInstanceDuplicated && !IsFloatingExpired && IsSignatureValid;
            }
        }
    }
}
