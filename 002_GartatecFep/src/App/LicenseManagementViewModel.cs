/*
 * Loads the user's cloud licenses and activates one on this device, publishing outcomes through
 * three LiveData fields. Both public operations first check the network on a worker thread; if it
 * is unavailable, the no-connection message goes to LdLoadFailed and the operation stops. LoadData
 * fetches the list, sorts it and posts it to LdDataLoaed, or posts the error message instead.
 * ActiveLicense posts to LdLicenseOccupied instead of activating when the caller asked for the
 * check and another device holds the license. Otherwise it activates the license, tells AppContext
 * to update the license and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Lifecycle;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.Licenses;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.App
{
    class LicenseManagementViewModel : ViewModel
    {
        public async Task LoadData()
        {
            if (!await CheckNetwork())
                return;

            await Task.Run(() => {
                try
                {
                    var list = new List<IUserLicenseData>();
                    // A failed fetch uses the client's error text, or the localized network error
                    // when that text is null, and the catch below turns it into a LdLoadFailed
                    // message.
                    if (!M2Client.Instance.CloudGetUserLicenseDatas(list, out string error))
                        throw new M2CloudException(error ?? StringUtils.GetString(Resource.String.network_error));
                    SortLicenseDatas(list);
                    LdDataLoaed.PostValue(list);
                }
                catch(Exception ex)
                {
                    LdLoadFailed.PostValue(ex.Message);
                }
            });
        }


        private void SortLicenseDatas(List<IUserLicenseData> licenseDatas)
        {
            // Later expirations come first, and equal expirations fall back to ascending
            // InstanceId, so two licenses with the same expiration and ids 3 and 7 list as 3 then
            // 7.
            licenseDatas.Sort((l1, l2) =>
            {
                if (l1.Expiration.CompareTo(l2.Expiration) != 0)
                    return l2.Expiration.CompareTo(l1.Expiration);
                return l1.InstanceId.CompareTo(l2.InstanceId);
            });
        }

        public async Task ActiveLicense(IUserLicenseData licenseData, bool checkOccupy)
        {
            if (!await CheckNetwork())
                return;

            // Passing false for checkOccupy skips this check and activates the license even when
            // another device holds it.
            if (checkOccupy && IsLicenseOccupied(licenseData))
            {
                LdLicenseOccupied.PostValue(licenseData);
                return;
            }

            // DoActiveLicense posts activation errors to LdLoadFailed and does not rethrow them,
            // so the update and reload below still run.
            await DoActiveLicense(licenseData);
            AppContext.Default.UpdateLicense();
            await LoadData();
        }


        private Task<bool> CheckNetwork()
        {
            return Task.Run(() =>
            {
                var isAvailable = NetworkUtils.IsAvailable;
                if (!isAvailable)
                    LdLoadFailed.PostValue(StringUtils.GetString(Resource.String.msg_err_no_connection));
                return isAvailable;
            });
        }

        private Task DoActiveLicense(IUserLicenseData licenseData)
        {
            return Task.Run(() =>
            {
                try
                {
                    if (!M2Client.Instance.CloudActivateLicense(licenseData.InstanceId, out string error))
                        throw new M2CloudException(!string.IsNullOrEmpty(error) ? error : StringUtils.GetString(Resource.String.network_error));
                }
                catch(Exception ex)
                {
                    LdLoadFailed.PostValue(ex.Message);
                }
            });
        }

        /// <summary>
        /// Occupied means active and bound to a non-empty device id other than this device's; an
        /// active license with no device id counts as free.
        /// </summary>
        private static bool IsLicenseOccupied(IUserLicenseData license) => license.IsActived && !string.IsNullOrEmpty(license.ActivedDeviceId) 
                                                                        && license.ActivedDeviceId != M2Client.Instance.DeviceId;

        public CustomDataMutableLiveData<List<IUserLicenseData>> LdDataLoaed = new CustomDataMutableLiveData<List<IUserLicenseData>>();
        public CustomDataMutableLiveData<string> LdLoadFailed = new CustomDataMutableLiveData<string>();
        public CustomDataMutableLiveData<IUserLicenseData> LdLicenseOccupied = new CustomDataMutableLiveData<IUserLicenseData>();
    }
}
