using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Gartatec.Tests
{
    // The projects list's jobs from the start, as a new user runs them: the host program in a process of its
    // own (the app's start sets app-wide state), driven by its commands; the guest account, the licence
    // service of the cloud stand-in refusing.
    [Collection("Android host")]
    public class ProjectJobsTests
    {
        /// <summary>Runs the host on the data folder: on the first start the device type asked first, then the commands; its output.</summary>
        static string Run(string data, string commands, bool first = true)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            run.StandardInput.Write((first ? "tap button1\n" : "") + commands.Replace("\r", "") + "\nquit\n");
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.DoesNotContain("\nerror: ", "\n" + output);
            return output;
        }

        static string NewData() => Directory.CreateTempSubdirectory("gartatec-jobs-").FullName;

        static string Add(params string[] names) => string.Concat(names.Select(n => $"tap fab_add\ntype EditText {n}\ntap button1\n"));

        /// <summary>The printed screens, in turn.</summary>
        static string[] Screens(string output) => output.Split("activity ").Skip(1).ToArray();

        /// <summary>The project titles a printed screen lists, in order.</summary>
        static string[] Titles(string screen) => screen.Split('\n')
            .Select(l => l.Trim()).Where(l => l.StartsWith("TextView tv_project_title ") || l.StartsWith("TextView tvName "))
            .Select(l => l.Substring(l.IndexOf('"')).Trim('"')).ToArray();

        [Fact]
        public void TheGuestHoldsFiveActiveProjectsAndGetsNoLicensedActions()
        {
            var data = NewData();
            var screens = Screens(Run(data, Add("One", "Two", "Three", "Four", "Five")
                + "tap fab_add\nscreen\ntap button1\nscreen\nback\ntap iv_dashboard_more\nscreen\nmenu delete_menu\ntap button1\ntap fab_add\nscreen"));

            // The sixth is refused: the guest is asked to sign in; a deleted one no longer counts.
            Assert.Contains("dialog AlertDialog \"Tip\"", screens[0]);
            Assert.Equal(5, Titles(screens[0]).Length);
            Assert.StartsWith("Gartatec.Fep.App.LoginActivity", screens[1]);
            Assert.Contains("dialog AlertDialog \"Add project\"", screens[3]);
            // Sync, archive and the licence banner are for a signed-in user with a valid licence.
            Assert.DoesNotContain("action_sync", screens[2]);
            Assert.DoesNotContain("archive_menu", screens[2]);
            Assert.DoesNotContain("ll_banner", screens[2]);
            Assert.Equal(4, Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp", "Projects"), "*.fez").Length);
        }

        [Fact]
        public void ASignedInUserWithoutALicenceIsShownTheBannerAndRefusedTrialNewProjectsAndSync()
        {
            var output = Run(NewData(), "menu home\ntap bt_sign_in\ntype login_email tester@example.com\ntype login_password secret\n"
                + "tap login_button\nback\nscreen\ntap fab_add\nscreen\nitem android:list 0\nscreen\nback\ntap fab_add\nitem android:list 1\n"
                + "menu home\ntap aov_subscription\nmenu home\ntap aov_m2_cloud\nmenu home\ntap aov_logout\ntap button1\nwait bt_sign_in\n"
                + "tap bt_sign_in\ntype login_email second@example.com\ntype login_password secret\ntap login_button\nback");
            var screens = Screens(output);

            // The cloud stand-in grants no trial and lists no licence.
            Assert.Contains("toast: No licence is available for this account.", output);
            Assert.Contains("tv_banner_content \"License premium expire message hint\"", screens[0]);
            Assert.DoesNotContain("bt_switch_trial", screens[0]);
            Assert.DoesNotContain("action_sync", screens[0]);
            Assert.DoesNotContain("tv_tags", screens[0]);
            Assert.Contains("dialog AlertDialog \"License exceeded title\"", screens[1]);
            Assert.StartsWith("Gartatec.Fep.App.LicenseManagementActivity", screens[2]);
            Assert.Contains("recyclerView 0 items", screens[2]);
            Assert.Contains("intent: android.intent.action.SENDTO mailto:", output);
            // Subscription and Cloud are web pages; a second account signing in is tried for the trial too.
            Assert.Matches("intent: android.intent.action.VIEW http://[^ ]*/purchase/product", output);
            Assert.Matches("intent: android.intent.action.VIEW http://[^ ]*targetUrl=https://cloud", output);
            Assert.Equal(2, output.Split("toast: No licence is available for this account.").Length - 1);
        }

        [Fact]
        public void TheListIsSearchedSortedShownAsAGridOrListAndFilteredByTag()
        {
            // Kitchen, the last row, gets a tag on its dashboard.
            var screens = Screens(Run(NewData(), Add("Kitchen", "Attic", "Bathroom")
                + "screen\nmenu action_tags\nmenu actionbar_add\ntype EditText Urgent\ntap button1\nback\n"
                + "tap rl_dashboard\ntap Edit\nitem list_view 0\nback\nback\ntap tv_tags\nitem android:list 0\ntap button1\nscreen\n"
                + "tap tv_tags\nitem android:list 0\ntap button1\ntype sv_search KIT\nscreen\n"
                + "type sv_search\nmenu action_sort\nitem android:list 1\ntap button1\nscreen\nmenu action_list_style\nscreen"));

            Assert.Equal(new[] { "Attic", "Bathroom", "Kitchen" }, Titles(screens[0]));
            Assert.Equal(new[] { "Kitchen" }, Titles(screens[1]));
            Assert.Contains("tv_tags \"Urgent\"", screens[1]);
            Assert.Equal(new[] { "Kitchen" }, Titles(screens[2]));
            // Newest first.
            Assert.Equal(new[] { "Bathroom", "Attic", "Kitchen" }, Titles(screens[3]));
            Assert.Contains("tvCreateTime", screens[4]);
        }
        [Fact]
        public void AProjectNeedsANameAndCancelAddsNone()
        {
            var data = NewData();
            var output = Run(data, "tap fab_add\ntype EditText  \ntap button1\nscreen\ntap Cancel\n" + Add("Kitchen", "Bathroom") + "screen");
            var screens = Screens(output);

            Assert.Contains("toast: Content can not be empty", output);
            Assert.Contains("dialog AlertDialog \"Add project\"", screens[0]);
            Assert.Empty(Titles(screens[0]));
            Assert.Equal(new[] { "Bathroom", "Kitchen" }, Titles(screens[1]));
            Assert.Equal(2, Directory.GetFiles(data, "*.fez", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void ASharedFezIsImportedAndASharedPdfIsRefusedWithoutPlanImages()
        {
            var made = NewData();
            Run(made, Add("Kitchen"));
            var shared = Path.Combine(NewData(), "Kitchen.fez");
            File.Copy(Directory.GetFiles(made, "*.fez", SearchOption.AllDirectories).Single(), shared);
            var pdf = Path.Combine(Path.GetDirectoryName(shared), "plan.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n");

            var output = Run(NewData(), $"open {shared}\nscreen\nback\nscreen\nopen {pdf}\nscreen");
            var screens = Screens(output);

            // It opens in the editor, and is listed.
            Assert.StartsWith("Gartatec.Fep.App.DiagramActivity \"Kitchen.fez\"", screens[0]);
            Assert.Equal(new[] { "Kitchen.fez" }, Titles(screens[1]));
            // The plan import sits behind the licence's PlanImage function, which the guest lacks.
            Assert.Contains("toast: Toast plan image can not used", output);
            Assert.StartsWith("Gartatec.Fep.App.DiagramsActivity", screens[2]);
        }

        [Fact]
        public void ProjectsAreRenamedDuplicatedDeletedToTheBinRestoredAndPurged()
        {
            var data = NewData();
            // The row's menu acts on the last row shown.
            var output = Run(data, Add("Kitchen", "Bathroom")
                + "tap iv_dashboard_more\nmenu rename_menu\ntype EditText\ntap button1\ntype EditText Loft\ntap button1\n"
                + "tap iv_dashboard_more\nmenu duplicate_menu\nscreen\n"
                + "tap iv_dashboard_more\nmenu delete_menu\ntap button1\ntap iv_dashboard_more\nmenu delete_menu\ntap button1\n"
                + "menu action_recycle_bin\nscreen\nitem recycleView 0\ntap button6\nscreen\n"
                + "tap text7\ntap button2\ntap Ok\nscreen\n" + Add("Hall", "Den", "Attic") + "tap iv_dashboard_more\nmenu duplicate_menu\nscreen");
            var screens = Screens(output);

            Assert.Contains("toast: Content can not be empty", output);
            Assert.Equal(new[] { "Bathroom", "Loft", "Loft copy" }, Titles(screens[0]));
            Assert.Equal(new[] { "Bathroom" }, Titles(screens[1]));
            Assert.Contains("recycleView 2 items", screens[1]);
            // The bin lists the last written first; it comes back under its name.
            Assert.Equal(new[] { "Bathroom", "Loft copy" }, Titles(screens[2]));
            Assert.Contains("recycleView 1 items", screens[2]);
            Assert.Contains("recycleView 0 items", screens[3]);
            Assert.Empty(Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp", "ProjectsRecycleBin")));
            // At the guest's five a copy is refused as a new project is: no sixth.
            Assert.Contains("dialog AlertDialog \"Tip\"", screens[4]);
            Assert.Equal(5, Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp", "Projects"), "*.fez").Length);
        }

        [Fact]
        public void TagsAreAddedRenamedDeletedTickedOnAProjectAndKeptForTheNextStart()
        {
            var data = NewData();
            var output = Run(data, "menu action_tags\nmenu actionbar_add\ntype EditText\ntap button1\ntap Cancel\n"
                + string.Concat(new[] { "Urgent", "Paid", "Paid" }.Select(t => $"menu actionbar_add\ntype EditText {t}\ntap button1\n"))
                + "screen\ntap item_menu_image_button\nmenu menu_rename\ntype EditText Done\ntap button1\n"
                + "menu actionbar_add\ntype EditText Spare\ntap button1\ntap item_menu_image_button\nmenu menu_delete\nscreen\nback\n"
                + Add("Kitchen") + "tap rl_dashboard\ntap Edit\nitem list_view 0\nscreen");
            var screens = Screens(output);

            Assert.Contains("toast: Content can not be empty", output);
            // A name already held is not added twice.
            Assert.Contains("list_view 2 items", screens[0]);
            Assert.Contains("name_text_view \"Done\"", screens[1]);
            Assert.DoesNotContain("Paid", screens[1]);
            Assert.DoesNotContain("Spare", screens[1]);
            // The project's tags screen lists them sorted and ticks the one tapped.
            Assert.Contains("name_text_view \"Done\"\n        TextView check_text_view \"Fa check\"", screens[2]);

            var next = Screens(Run(data, "tap rl_dashboard\nscreen", first: false))[0];
            Assert.Contains("TextView \"Done\"", next);
        }
    }
}
