/*
 * Fixed addresses that can be opened without signing in. They cover server roots, help and support
 * pages, the privacy policy, password recovery and a store listing, plus the bundled asset folder
 * and the license file name.
 */
namespace Gartatec.Fep
{
    public static class UrlConstants
    {
		//此處主要含括不需要登入的URL, 不同Server的URL包含此處則各Form內自行定義

        public const string ProductionServerUrl = "https://cloud.vendor.example/";

        public const string TestServerUrl = "http://203.0.113.14:91/";

        public const string PrivacyPolicyUrl = "https://www.vendor.example/privacy-policy";

        public const string QuickStartVideoUrl = "https://desk.zoho.com/portal/vendor/kb/articles/navigate-mobile-app-for-android";

        public const string ReportAnIssueUrl = "https://desk.zoho.com/portal/vendor/newticket";
		
        public const string SearchKnowledgeUrl = "https://desk.zoho.com/portal/vendor/kb/articles/table-of-contents-for-mobile-app-android";
		
		public const string ForgotPasswordUrl = "https://sso.vendor.example/Forgot?websiteCode=M2CLD";

        public const string TangoCoreUrl = "https://play.google.com/store/apps/details?id=com.google.tango";

        public const string QuickStartGuideUrl = "https://desk.zoho.com/portal/vendor/kb/articles/android-phone-quickstart-guide";

        /// <summary>
        /// The prefix ends with a slash, so a file name such as LicenseAgreementFileName can be
        /// appended directly.
        /// </summary>
        public const string AssetsDirectory = "file:///android_asset/";

        public const string LicenseAgreementFileName = "valvolio-end-user-license-agreement.pdf";
	}
}
