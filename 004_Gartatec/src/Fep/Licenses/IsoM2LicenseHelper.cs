/*
 * Wraps the cloud calls of the shared M2Client singleton for registration, sign-in, license
 * handling, purchases, project and profile sync, and survey upload. Each public async method runs
 * a synchronous private worker on the thread pool. The worker turns a false or null cloud result
 * into an M2CloudException that carries the server message or a fallback text. Several workers
 * also report any client exception as "Network error!" and keep the original as the inner
 * exception. Every login path signs in first and then runs ActivateOfficialLicense. The two DTO
 * classes at the end carry survey answers that are serialized to JSON for upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.Licenses
{
    /// <summary>
    /// Holds no state of its own, so every result depends on the session that M2Client.Instance
    /// holds at the time of the call.
    /// </summary>
    public static class M2ClientHelper
    {
        #region Constants

        private const string _accountDeletedMessage = "The account is deleted";

        #endregion

        #region M2 License Related

        public static Task RegisterAsync(string email, string password, string firstName, string lastName, 
                                         string businessName, string phone, string howFind, 
                                         bool isContact)
        {
            // Because of Task.Run, a failure shows up as a faulted task, and awaiting it rethrows
            // the M2CloudException from DoRegister.
            return Task.Run(() =>
                            {
                                // Phone and business name are passed in the order DoRegister
                                // declares them, which differs from this method's own parameter
                                // order.
                                DoRegister(email, password, firstName, lastName, 
                                           phone, businessName, howFind,
                                           isContact);
                            });
        }

        [Obsolete("This method is deprecated, please use CloudThirdPartyLoginAsync instead.")]
        public static Task ThirdPartyLoginAsync(ThirdPartyUserInfo userInfo)
        {
            return Task.Run(() => { DoThirdPartyLogin(userInfo); });
        }

        /// <summary>
        /// True when the cloud asks the user to answer the survey.
        /// </summary>
        public static Task<bool> LoginAsync(string userName, string password)
        {
            // The task completes only after both sign-in and license activation have succeeded,
            // and its value is the needLogout flag that CloudLogin reported to DoSignin.
            return Task.Run(() => DoLogin(userName, password));
        }

        public static Task TryActivateLicenseAsync()
        {
            // Unlike the login paths, this does not refresh the license from the cloud first; it
            // checks the license state that M2Client already holds.
            return Task.Run(() => { DoTryActivateAvailableLicense(); });
        }

        public static Task ExtendLicenseAsync(Stream stream, string productId, decimal amount, string currencyCode)
        {
            // Uses the same cloud purchase call as PurchaseLicenseAsync but completes without
            // handing back the order id.
            return Task.Run(() => { ExtendLicense(stream, productId, amount, currencyCode); });
        }

        public static Task<String> PurchaseLicenseAsync(Stream stream, string productId, decimal amount, string currencyCode)
        {
            // The task's value is the order id; a null id from the cloud is raised as an exception
            // instead of being returned.
            return Task.Run(() => PurchaseLicense(stream, productId, amount, currencyCode));
        }

        public static Task SyncProfileAsync()
        {
            return Task.Run(() => DoSyncProfile());
        }

        public static Task DeactiveLicenceAsync()
        {
            // Completes without any cloud call when no license instance id is held locally.
            return Task.Run(() => { DoDeactiveLicense(); });
        }

        public static Task ActivateLicenseAsync(string id)
        {
            return Task.Run(() => { DoActivate(id); });
        }

        public static Task<bool> SyncProjectAsync(string id)
        {
            // StartNew passes id as the state object, and DoSyncProject casts it back to a string;
            // a cloud error yields false instead of faulting the task.
            return Task.Factory.StartNew(DoSyncProject, id);
        }

        #endregion

        #region project related

        public static Task<bool> UploadUserServey(UserSurveysDTO surveyDto)
        {
            string msg;
            // Serialization runs on the caller's thread before the task starts, so a serializer
            // error throws here instead of faulting the returned task.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(surveyDto);
            // An exception from the post faults the task directly; it is not wrapped in
            // M2CloudException.
            return Task.Run(() => M2Client.Instance.CloudPostUserSurvey(json, out msg));
        }

        #endregion

        #region Helper Methods

        public static Task UpdateLicenseAsync()
        {
            // Cloud and network failures are swallowed inside; the task faults only when the
            // server asks for a logout.
            return Task.Run(() => { DoUpdateLicense(); });
        }

        #endregion

        #region Private

        /// <summary>
        /// A thrown call is reported as "Network error!" with the original exception kept as inner.
        /// A false result with an empty message becomes "Unknown error!". Returns whether the cloud
        /// asks for the survey.
        /// </summary>
        private static bool DoSignin(string userName, string password)
        {
            bool result;
            bool needLogout;
            string errMsg;

            try
            {
                result = M2Client.Instance.CloudLogin(userName, password, out needLogout, out errMsg);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            if (!result)
            {
                if (String.IsNullOrEmpty(errMsg))
                {
                    errMsg = "Unknown error!";
                }
                throw new M2CloudException(errMsg);
            }
            // Reached only when result is true; this returns the needLogout flag that CloudLogin
            // set.
            return needLogout;
        }

        private static Boolean DoSyncProject(object obj)
        {
            try
            {
                // A state object that is not a string becomes null through the as cast and is
                // passed to the client unchanged.
                return M2Client.Instance.CloudSyncProject(obj as String);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void DoRegister(string email, string password, 
                                       string firstName, string lastName, 
                                       string phone, string businessName,
                                       string howFind, bool isContact)
        {
            string msg;

            // There is no try/catch here, so a client exception propagates as it is instead of as
            // "Network error!".
            var result = M2Client.Instance.CloudRegister(email, password, 
                                                         firstName, lastName, 
                                                         phone, businessName,
                                                         howFind, false, isContact,
                                                         out msg);
            if (!result)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknow error!";
                }
                throw new M2CloudException(msg);
            }
        }

        [Obsolete("This method is deprecated, please use DoCloudThirdPartyLogin instead.")]
        public static void DoThirdPartyLogin(ThirdPartyUserInfo userInfo)
        {
            DoThirdPartySignIn(userInfo);
            // A failed sign-in throws, so no license work is attempted unless sign-in succeeded.
            ActivateOfficialLicense();
        }

        public static void DoCloudThirdPartyLogin(ThirdPartyUserInfo userInfo)
        {
            DoCloudThirdPartySignIn(userInfo);
            ActivateOfficialLicense();
        }

        private static bool DoLogin(string userName, string password)
        {
            bool needSurvey = DoSignin(userName, password);
            ActivateOfficialLicense();
            return needSurvey;
        }

        public static async Task<string> IsAccountExist(string userName)
        {
            var url = M2Client.Instance.ServerRootUrl + "User/IsAccountExist";
            // A null user name is sent as an empty value; escaping keeps characters such as & or =
            // from splitting the form field.
            var param = "m2id=" + Uri.EscapeDataString(userName ?? String.Empty);

            var byts = Encoding.UTF8.GetBytes(param);

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // ContentLength must be set before the request stream is opened, and it counts UTF-8
            // bytes, not characters.
            request.ContentLength = byts.Length;
            request.ContentType = "application/x-www-form-urlencoded";

            using (var stream = await request.GetRequestStreamAsync())
            {
                await stream.WriteAsync(byts, 0, byts.Length);
            }

            // For a non-success HTTP status, GetResponseAsync throws a WebException, which is not
            // caught here.
            var resStream = (await request.GetResponseAsync()).GetResponseStream();
            using (var reader = new StreamReader(resStream, Encoding.UTF8))
            {
                // Returns the raw response body; interpreting it is left to the caller.
                return await reader.ReadToEndAsync();
            }
        }

        private static void DoTryActivateAvailableLicense()
        {
            // IsLicenseValid means not blank, not expired and not disabled; only a valid non-trial
            // license is kept, while a trial or invalid one is replaced.
            if (M2Client.Instance.License.IsLicenseValid() && !M2Client.Instance.License.IsTrial)
                return;

            // Picks the first unactivated license whose expiration is still ahead in UTC, in the
            // cloud's order; for example, from [active, expired, inactive with a future date] the
            // third is chosen.
            var license = DoLoadLicenses().FirstOrDefault(l => !l.IsActived && l.Expiration > DateTime.UtcNow);
            if (license != null)
                DoActivate(license.InstanceId);
        }

        private static void DoDeactiveLicense()
        {
            string msg = null;
            bool result;

            try
            {
                var licenseId = M2Client.Instance.License.InstanceId;
                if (String.IsNullOrEmpty(licenseId))
                {
                    // With no local license there is nothing to deactivate, and this is not
                    // treated as an error.
                    return;
                }

                result = M2Client.Instance.CloudDeactivateLicense(licenseId, out msg);
            }
            catch (Exception exp)
            {
                // Here the client's own message is kept instead of "Network error!".
                throw new M2CloudException(exp.Message, exp);
            }
            if (!result)
            {
                // Only a null message is replaced; an empty message from the client is thrown as
                // it is.
                if (msg == null)
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
        }

        private static void DoCloudThirdPartySignIn(ThirdPartyUserInfo userInfo)
        {
            bool result;
            string msg;

            try
            {
                // A null userInfo fails inside the try block, so it is also reported as "Network
                // error!".
                result = M2Client.Instance.CloudThirdPartyLogin(userInfo.LoginType, userInfo.ThirdPartyToken,
                                                                userInfo.ThirdPartyUserId, userInfo.ThirdPartyEmail,
                                                                userInfo.ThirdPartyUserName,
                                                                out msg);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            if (!result)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
        }

        [Obsolete("This method is deprecated, please use DoCloudThirdPartySignIn instead.")]
        private static void DoThirdPartySignIn(ThirdPartyUserInfo userInfo)
        {
            bool result;
            string msg;

            try
            {
                result = M2Client.Instance.ThirdPartyLogin(userInfo.ThirdPartyName, userInfo.ThirdPartyEmail, userInfo.ThirdPartyUserId,
                                                           userInfo.ThirdPartyUserName, userInfo.ThirdPartyToken, out msg);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            if (!result)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
        }

        private static List<IUserLicenseData> DoLoadLicenses()
        {
            var licenses = new List<IUserLicenseData>();
            string msg;
            bool result;

            try
            {
                // The client fills the list that is passed in; on failure the list is dropped and
                // the message is thrown.
                result = M2Client.Instance.CloudGetUserLicenseDatas(licenses, out msg);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            if (result)
            {
                return licenses;
            }
            else
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
        }

        private static void DoActivate(string licenseId)
        {
            string msg;

            // Client exceptions are not wrapped here, so callers may see either M2CloudException
            // or the client's own exception type.
            var result = M2Client.Instance.CloudActivateLicense(licenseId, out msg);
            if (!result)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknow error!";
                }
                throw new M2CloudException(msg);
            }
        }

        private static string PurchaseLicense(Stream stream, string productId, decimal amount, string currencyCode)
        {
            string msg;
            string orderId;

            try
            {
                orderId = M2Client.Instance.CloudPurchaseLicense(stream, productId, amount, currencyCode, out msg);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            // Only a null order id signals failure; an empty string counts as success and is
            // returned.
            if (orderId == null)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
            return orderId;
        }

        private static void ActivateOfficialLicense()
        {
            // Refreshes the license before the check so the test reads the updated state; if the
            // refresh fails silently, the existing local license is checked.
            DoUpdateLicense();

            if (M2Client.Instance.License.IsLicenseValid() && !M2Client.Instance.License.IsTrial)
                return;

            // Uses the same selection rule as DoTryActivateAvailableLicense: the first unactivated
            // license that has not expired.
            var license = DoLoadLicenses().Where(l => !l.IsActived && l.Expiration > DateTime.UtcNow).FirstOrDefault();
            if (license != null)
                DoActivate(license.InstanceId);
        }

        private static void DoUpdateLicense()
        {
            var errMsg = String.Empty;
            bool needLogout = false;
            TimeSpan? offset = null;

            try
            {
                // Any exception leaves needLogout false, so network failures pass without error.
                M2Client.Instance.CloudUpdateLicense(out errMsg, out needLogout, out offset);
            }
            catch (Exception)
            {
            }

            // A logout request is raised as M2CloudNeedLogoutException carrying the server
            // message, and the login paths pass it on to their callers.
            if (needLogout)
            {
                throw new M2CloudNeedLogoutException(errMsg);
            }
        }

        private static void ExtendLicense(Stream stream, string productId, decimal amount, string currencyCode)
        {
            string msg;
            string orderId;

            try
            {
                orderId = M2Client.Instance.CloudPurchaseLicense(stream, productId, amount, currencyCode, out msg);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            if (orderId == null)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
        }

        private static void DoSyncProfile()
        {
            string msg;
            bool result;

            try
            {
                result = M2Client.Instance.CloudSyncProfiles(out msg, null);
            }
            catch (Exception exp)
            {
                throw new M2CloudException("Network error!", exp);
            }
            if (!result)
            {
                if (String.IsNullOrEmpty(msg))
                {
                    msg = "Unknown error!";
                }
                throw new M2CloudException(msg);
            }
        }

        #endregion
    }

    /// <summary>
    /// Serialized to JSON by UploadUserServey; Surveys starts as an empty list, so callers can add
    /// items without a null check.
    /// </summary>
    public class UserSurveysDTO 
    {
        public UserSurveysDTO()
        {
            Surveys = new List<UserSurveyDTO>();
        }

        public List<UserSurveyDTO> Surveys { get; set; }

    }

    public class UserSurveyDTO 
    {
        /// <summary>
        /// Leaves Question and Answers null.
        /// </summary>
        public UserSurveyDTO()
        {
             
        }

        /// <summary>
        /// Because answers is a params array, new UserSurveyDTO(q, "A", "B") stores a two-element
        /// array, and passing no answers stores an empty array.
        /// </summary>
        public UserSurveyDTO(String question, params String[] answers)
        {
            this.Question = question;
            this.Answers = answers;
        }

        public String Question { get; set; }
        public String[] Answers { get; set; }
    }
}
