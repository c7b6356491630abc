/*
 * Checks and requests runtime permissions for location, camera, storage and contacts, and checks
 * whether location and Bluetooth are on. Each request method passes a fixed request code and
 * message string to RequestPermissions, which may show a rationale dialog before the system
 * prompt. The same request code comes back in OnRequestPermissionsResult, where callers tell
 * results apart.
 */
using System;
using Android;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Locations;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Gartatec.Droid.Utils
{
    public static class PermissionManager
    {
        /// <summary>
        /// The album request reuses the storage permission under its own code, so the result
        /// handler can tell the two flows apart.
        /// </summary>
        public const int EXTERNAL_STORAGE_PERMISSIONS_REQUEST_CODE = 100;
        public const int OPEN_ALBUM_PERMISSION_PERMISSIONS_REQUEST_CODE = 101;
        public const int OPEN_CAMERA_PERMISSION_PERMISSIONS_REQUEST_CODE = 102;
        public const int SCAN_PERMISSIONS_REQUEST_CODE = 200;
        public const int READ_CONTACT_PERMISSIONS_REQUEST_CODE = 300;

        /// <summary>
        /// Below API 23, permissions are granted at install time, so CheckPermission returns true
        /// without asking.
        /// </summary>
        public static bool IsAndroidMLater => (int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M;

        /// <summary>
        /// Requests fine and coarse location together, while CheckScanPermission looks only at fine
        /// location.
        /// </summary>
        public static void RequestScanPermission(this Activity activity)
        {  
            string[] permissions = new string[] { Manifest.Permission.AccessFineLocation,Manifest.Permission.AccessCoarseLocation };
            RequestPermissions(activity, SCAN_PERMISSIONS_REQUEST_CODE, Resource.String.bluettooth_scan_permission, permissions);  
        }

        public static bool CheckScanPermission(this Context context)
        {
            return CheckPermission(context, Manifest.Permission.AccessFineLocation);  
        }

        public static void RequestOpenAlbumPermission(this Activity activity)
        {
            RequestExternalStoragePermission(activity, OPEN_ALBUM_PERMISSION_PERMISSIONS_REQUEST_CODE);
        }

        public static bool CheckOpenAlbumPermission(this Context context)
        {
            return CheckExternalStoragePermission(context);
        }

        public static void RequestCameraPermission(this Activity activity)
        {
            string[] permissions = new string[] { Manifest.Permission.Camera };
            RequestPermissions(activity, OPEN_CAMERA_PERMISSION_PERMISSIONS_REQUEST_CODE, Resource.String.camera_permission, permissions);
        }

        public static bool CheckCameraPermission(this Context context)
        {   
            return CheckPermission(context, Manifest.Permission.Camera);  
        }

        public static void RequestExternalStoragePermission(this Activity activity, int requestCode = EXTERNAL_STORAGE_PERMISSIONS_REQUEST_CODE)
        {
            string[] permissions = new string[] { Manifest.Permission.WriteExternalStorage };
            RequestPermissions(activity, requestCode, Resource.String.externalstorage_permission, permissions);
        }

        /// <summary>
        /// From API 33 (Tiramisu) on, storage is reported as available without checking the write
        /// permission.
        /// </summary>
        public static bool CheckExternalStoragePermission(this Context context)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Tiramisu)
            {
                return true;
            }

            return CheckPermission(context, Manifest.Permission.WriteExternalStorage);
        }

        public static void RequestReadContactPermission(this Activity activity)   
        {  
            string[] permissions = new string[] { Manifest.Permission.ReadContacts }; 
            RequestPermissions(activity, READ_CONTACT_PERMISSIONS_REQUEST_CODE, Resource.String.read_contact_permission, permissions);  
        }  

        public static bool CheckReadContactPermission(this Context context)
        {  
            return CheckPermission(context, Manifest.Permission.ReadContacts);  
        }

        /// <summary>
        /// Throws when activity is null or the array is empty. When any permission needs a
        /// rationale, one dialog with messageId is shown, and its OK button requests the whole set
        /// under requestCode.
        /// </summary>
        public static void RequestPermissions(Activity activity, int requestCode, int messageId, params string[] permissions)
        {
            if (activity == null || permissions.Length == 0)
            {
                throw new ArgumentNullException();
            }

            // The loop checks each entry, and the full array is requested only once.
            for (int i = 0; i < permissions.Length; i++)
            {
                // The rationale flag is set after the user has denied the permission once without
                // choosing not to be asked again. Only the positive button requests, so dismissing
                // the dialog requests nothing.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, permissions[i]))
                {
                    var builder = new AlertDialog.Builder(activity);
                    builder.SetMessage(messageId);
                    builder.SetPositiveButton(Resource.String.ok, (s, e) =>
                    {
                        ActivityCompat.RequestPermissions(activity, permissions, requestCode);
                    });
                    builder.Show();
                    return;
                }
                else if (i == permissions.Length - 1)
                {
                    ActivityCompat.RequestPermissions(activity, permissions, requestCode);
                }
            }
        }

        /// <summary>
        /// Requests through the fragment so the result arrives at the fragment's own handler. The
        /// dialog is built on the fragment's activity.
        /// </summary>
        public static void RequestPermissions(Fragment fragment, int requestCode, int messageId, params string[] permissions)
        {
            if (fragment == null || permissions.Length == 0)
            {
                throw new ArgumentNullException();
            }

            for (int i = 0; i < permissions.Length; i++)
            {
                if (fragment.ShouldShowRequestPermissionRationale(permissions[i]))
                {
                    var builder = new AlertDialog.Builder(fragment.Activity);
                    builder.SetMessage(messageId);
                    builder.SetPositiveButton(Resource.String.ok, (s, e) =>
                    {
                        fragment.RequestPermissions(permissions, requestCode);
                    });
                    builder.Show();
                    return;
                }
                else if (i == permissions.Length - 1)
                {
                    fragment.RequestPermissions(permissions, requestCode);
                }
            }
        }    

        public static bool CheckPermission(Context context, string permisstion)
        {
            if (!IsAndroidMLater)
            {
                return true;
            }

            return ContextCompat.CheckSelfPermission(context, permisstion) == Permission.Granted;
        }

        /// <summary>
        /// Location counts as on when either the GPS provider or the network provider is enabled.
        /// </summary>
        public static bool CheckLocationIsOpen(this Context context)
        {
            var locationManager = (LocationManager)context.GetSystemService(Context.LocationService);
            var isGpsEnable = locationManager.IsProviderEnabled(LocationManager.GpsProvider);
            var isNetworkEnable = locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            return isGpsEnable || isNetworkEnable;
        }

        public static bool CheckBluetoothIsOpen(this Context context)
        {
            var bluetoothManager = (Android.Bluetooth.BluetoothManager)context.GetSystemService(Context.BluetoothService);
            return bluetoothManager.Adapter.IsEnabled;
        }

        /// <summary>
        /// The result of the settings screen returns to OnActivityResult under requestCode, which
        /// defaults to 0.
        /// </summary>
        public static void OpenLocationSetting(this Activity activiy, int requestCode = 0)
        {
            var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            activiy.StartActivityForResult(intent, requestCode);
        }
    }

}
