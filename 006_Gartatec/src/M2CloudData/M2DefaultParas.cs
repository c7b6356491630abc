/*
 * Bundles identifying values for an application instance and its device as settable properties:
 * application type, ids, device details, platform, versions and culture. GetDictionary flattens
 * them into a map keyed by property name.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.M2CloudData
{
	public class M2DefaultParas
    {
		public M2AppType ApplicationType { get; set; }
		public string ApplicationId { get; set; }
		public string LicenseInstanceId { get; set; }
		public string DeviceId { get; set; }
		public string DeviceName { get; set; }
		public string DeviceInfo { get; set; }
		public string Platform { get; set; }
		public string Version { get; set; }
		public string CoreVersion { get; set; }
		public string Culture { get; set; }
		public string ClientInstanceId { get; set; }
        /// <summary>
        /// Builds a new dictionary on each call. The eleven keys are distinct, so Add never throws.
        /// Unset strings go in as null, and ApplicationType is added as its enum ToString text.
        /// </summary>
        public IDictionary<string, string> GetDictionary()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("ApplicationType", ApplicationType.ToString());
            result.Add("ApplicationId", ApplicationId);
            result.Add("LicenseInstanceId", LicenseInstanceId);
            result.Add("DeviceId", DeviceId);
            result.Add("DeviceName", DeviceName);
            result.Add("DeviceInfo", DeviceInfo);
            result.Add("Platform", Platform);
            result.Add("Version", Version);
            result.Add("CoreVersion", CoreVersion);
            result.Add("Culture", Culture);
            result.Add("ClientInstanceId", ClientInstanceId);
            return result;
        }
    }
}
