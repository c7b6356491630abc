using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.App;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Xunit;

namespace Gartatec.Tests
{
    // The settings, account and licence jobs from the start, as a new user runs them: the host program in a
    // process of its own with the cloud stand-in it starts, driven by its commands.
    [Collection("Android host")]
    public class AccountJobsTests
    {
        /// <summary>Runs the host on the data folder (the device type answered on a first start); its printed screens.</summary>
        static string[] Run(string data, string commands, bool first = true)
        {
            // Host.dll is looked up beside the assembly that holds Host.Program, so the host has
            // to be built into the same output folder as the tests.
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // On a new folder the first start asks for the device type, which button1 answers. The
            // script ends with quit, and closing standard input after writing it lets the host
            // reach the end of its input.
            run.StandardInput.Write((first ? "tap button1\n" : "") + commands + "quit\n");
            run.StandardInput.Close();
            // Reading all output before WaitForExit keeps the host from blocking on a full output
            // pipe. Carriage returns are dropped so that the expected texts can use \n alone on
            // any platform.
            var output = run.StandardOutput.ReadToEnd().Replace("\r", "");
            run.WaitForExit();
            // The leading newline lets an error printed on the very first line match as well.
            Assert.DoesNotContain("\nerror: ", "\n" + output);
            // The output is cut at each line that begins with "activity ", and whatever comes
            // before the first one is dropped, so screens[0] is the first printed screen. The
            // tests index these parts in the order of their screen commands.
            return output.Split("\nactivity ").Skip(1).ToArray();
        }

        /// <summary>
        /// Each test gets its own empty folder, so no stored state is shared between tests or left
        /// over from an earlier test run.
        /// </summary>
        static string NewData() => Directory.CreateTempSubdirectory("gartatec-account-").FullName;

        /// <summary>
        /// Opens the home menu and then the system settings entry. Scripts that start on the
        /// project list use it as their prefix.
        /// </summary>
        const string Settings = "menu home\ntap ll_system_setting\n";

        [Fact]
        public void AppDefaultsAreCheckedAndKeptWithTheCarpetAndVinylLayoutsAndTheCatalogue()
        {
            var data = NewData();
            // A door 9' wide is past the 6' the default allows: Done refuses it and keeps the dialog.
            var screens = Run(data, Settings + "tap Default door width\ntype input_edit_text 9'0\"\ntap btn_done\ntap positive_button\nscreen\n"
                + "tap button1\ntap Default door width\ntype input_edit_text 2'8\"\ntap btn_done\n"
                + "tap Carpet layout title\ntap Common margin\nitem android:list 1\ntap button1\nmenu action_done\n"
                + "tap Vinyl layout title\ntap Common speed\nitem android:list 0\ntap button1\nmenu action_done\n"
                + "tap Product catalogs\nitem RecyclerView 0\ntap positive_button\n");
            Assert.Contains("TextView message \"Param can not larger than value Default door width, 6'0\"\"", screens[0]);

            // This is a new process on the same folder, with first: false because the device type
            // is already stored. Its three screens are the app settings, the carpet layout and the
            // vinyl layout.
            screens = Run(data, Settings + "screen\ntap Carpet layout title\nscreen\nback\ntap Vinyl layout title\nscreen\n", first: false);
            Assert.Contains("\"Default door width\"\n        FrameLayout widget_layout\n          TextView \"2'8\"\"", screens[0]);
            // The sample catalogue is the active one, by its name.
            Assert.Contains("\"Product catalogs\"\n        FrameLayout widget_layout\n          TextView \"Imperial\"", screens[0]);
            // Each layout had one setting changed: carpet's margin to list item 1 (Common bottom)
            // and vinyl's speed to item 0 (Common fast). The other setting of each layout shows
            // the value the first run left untouched.
            Assert.Contains("\"Common margin\"\n      FrameLayout widget_layout\n        TextView \"Common bottom\"", screens[1]);
            Assert.Contains("\"Common speed\"\n      FrameLayout widget_layout\n        TextView \"Common slow\"", screens[1]);
            Assert.Contains("\"Common margin\"\n      FrameLayout widget_layout\n        TextView \"Common top and bottom\"", screens[2]);
            Assert.Contains("\"Common speed\"\n      FrameLayout widget_layout\n        TextView \"Common fast\"", screens[2]);
        }

        [Fact]
        public void ViewOptionsDoneInTheEditorAreKeptAndCancelledOnesAreNotAndProjectSettingsAreKeptWithTheProject()
        {
            var data = NewData();
            // The view options are changed twice. Grid and Dimension are turned off and confirmed,
            // then Label is turned off and cancelled. The project's measure system is set to list
            // item 0.
            Run(data, "tap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\n"
                + "menu action_more\nmenu action_view_options\ncheck Grid off\ncheck Dimension off\ntap positive_button\n"
                + "menu action_more\nmenu action_view_options\ncheck Label off\ntap negative_button\n"
                + "menu action_more\nmenu action_setting\ntap Measure system\nitem ListView 0\ntap button1\nmenu action_done\nback\n");

            // Waiting for addImageView holds the script until the editor is up, before its menus
            // are used.
            var screens = Run(data, "item rv_diagrams 0\nwait addImageView\nmenu action_more\nmenu action_view_options\nscreen\ntap negative_button\n"
                + "menu action_more\nmenu action_setting\nscreen\n", first: false);
            Assert.Contains("\"Grid\"\n        FrameLayout widget_layout\n          Switch unchecked", screens[0]);
            Assert.Contains("\"Dimension\"\n        FrameLayout widget_layout\n          Switch unchecked", screens[0]);
            Assert.Contains("\"Label\"\n        FrameLayout widget_layout\n          Switch checked", screens[0]);
            // The editor's settings entry opens the project's own settings, where Metric shows
            // that the first run's choice was stored with the project.
            Assert.StartsWith("Gartatec.Fep.App.ProjectSettingsActivity", screens[1]);
            Assert.Contains("TextView title \"Measure system\"\n      FrameLayout widget_layout\n        TextView \"Metric\"", screens[1]);
        }

        [Fact]
        public void SettingsUploadedToTheCloudAreDownloadedOverLocalChangesAfterTheGuestIsSentToSignIn()
        {
            // Picks list item {0} as the length unit and leaves the settings with Done.
            const string unit = "tap Measurement settings title\ntap Lbl length unit\nitem android:list {0}\ntap button1\nmenu action_done\n";
            // As a guest, Upload shows only a tip, whose button1 leads on to the sign-in form.
            // Once signed in, unit item 2 is uploaded and unit item 0 is then set locally.
            // Download, confirmed with button1, brings back item 2, which the final screen shows
            // as Yard.
            var screens = Run(NewData(), Settings + "tap Sync settings\ntap Upload settings\nwait message\nscreen\ntap button1\n"
                + "type login_email ann@example.com\ntype login_password secret\ntap login_button\nwait fab_add\n"
                + string.Format(unit, 2) + "tap Sync settings\ntap Upload settings\nwait message\nscreen\ntap button1\nback\n"
                + string.Format(unit, 0) + "tap Sync settings\ntap Download settings\nwait button1\ntap button1\nwait message\ntap button1\nback\n"
                + "tap Measurement settings title\nscreen\n");

            Assert.Contains("dialog AlertDialog \"Tip\"\n  FrameLayout content\n    TextView alertTitle \"Tip\"\n    TextView message \"Tip first use\"", screens[0]);
            Assert.Contains("TextView message \"Ok\"", screens[1]);
            Assert.Contains("\"Lbl length unit\"\n      FrameLayout widget_layout\n        TextView \"Yard\"", screens[2]);
        }

        [Fact]
        public void ANewAccountIsRegisteredAskedTheSurveyOnceAndLoggedOutBackToTheGuest()
        {
            // The registration fields other than the password, shared by both tries of the form.
            const string form = "type firstnameET Ann\ntype lastnameET Lee\ntype emailET ann@example.com\ntype phoneNumber 5551234\n";
            // The first password, abc, is too short; the second, abcdef, opens the survey. Its
            // four pages are answered as item 1; items 0 and 1; item 0; item 7, each closed with
            // btnDone. After logging out, only the password is typed at sign-in, first the wrong
            // secret and then abcdef, so the script relies on the form holding the e-mail already.
            var screens = Run(NewData(), "tap fab_add\ntype EditText Kitchen\ntap button1\nmenu home\ntap bt_sign_in\ntap register_button\n"
                + form + "type passwordET abc\ntype confirmET abc\nmenu confirmBtn\nscreen\n"
                + "type passwordET abcdef\ntype confirmET abcdef\nmenu confirmBtn\nwait btnDone\nback\nscreen\n"
                + "item recyclerView 1\ntap btnDone\nitem recyclerView 0\nitem recyclerView 1\ntap btnDone\nitem recyclerView 0\ntap btnDone\n"
                + "item recyclerView 7\ntap btnDone\nwait fab_add\nmenu home\nscreen\n"
                + "tap aov_logout\ntap button1\nwait bt_sign_in\nscreen\n"
                + "tap bt_sign_in\ntype login_password secret\ntap login_button\nwait message\nscreen\n"
                + "tap button1\ntype login_password abcdef\ntap login_button\nwait fab_add\nscreen\n");

            // A password of under six characters is refused on the form.
            Assert.Contains("TextInputLayout passwordTIL error=\"Password at least six digits\"", screens[0]);
            // Back does not leave the survey; answered, it leads to the signed-in account's (empty) list.
            Assert.StartsWith("Gartatec.Fep.App.SurveyActivity", screens[1]);
            Assert.Contains("TextView tvTilte \"1/4\"", screens[1]);
            Assert.StartsWith("Gartatec.Fep.App.DiagramsActivity", screens[2]);
            Assert.Contains("tv_account_name \"ann@example.com\"", screens[2]);
            Assert.Contains("rv_diagrams 0 items", screens[2]);
            // Logged out, the guest's list comes back as the guest has it: tags, no licence banner.
            Assert.Contains("tv_project_title \"Kitchen\"", screens[3]);
            Assert.Contains("tv_tags", screens[3]);
            Assert.DoesNotContain("ll_banner", screens[3]);
            Assert.Contains("TextView message \"The e-mail or password is wrong.\"", screens[4]);
            // Signed in again, the survey is not asked twice.
            Assert.StartsWith("Gartatec.Fep.App.DiagramsActivity", screens[5]);
            Assert.Contains("tv_account_name \"ann@example.com\"", screens[5]);
        }

        [Fact]
        public void AGuestSigningInFromTheEditorGoesBackToTheListAndBringsTheDrawnProjectIntoTheAccount()
        {
            var data = NewData();
            // After recyclerView item 3 is picked, a touch from (200, 400) to (700, 900) on
            // tool_view draws the room. As a guest, the work sheet asks for a sign-in, and back on
            // the list button1 accepts the import that is offered there.
            var screens = Run(data, "tap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\n"
                + "tap addImageView\nitem recyclerView 3\ntouch tool_view down 200 400\ntouch tool_view move 250 450\n"
                + "touch tool_view move 700 900\ntouch tool_view up 700 900\ntap positive_button\nback\n"
                + "tap reportsButton\nmenu action_work_sheet\ntap button1\ntype login_email ann@example.com\n"
                + "type login_password secret\ntap login_button\nwait fab_add\nscreen\n"
                + "tap button1\nitem rv_diagrams 0\ntap reportsButton\nmenu action_work_sheet\nscreen\n");

            Assert.StartsWith("Gartatec.Fep.App.DiagramsActivity", screens[0]);
            Assert.Contains("TextView message \"Message import guest projects\"", screens[0]);
            Assert.StartsWith("Gartatec.Fep.App.WorkSheetActivity", screens[1]);
            // The guest's file, with the room drawn before the sign-in, now is the account's.
            var file = Directory.GetFiles(Path.Combine(data, "files", "ann@example.com", "Projects"), "*.fez").Single();
            // A .fez project is a zip archive, and the drawn room shows up as a FepRoom element in
            // its serialized content.
            using var zip = System.IO.Compression.ZipFile.OpenRead(file);
            Assert.Contains("<FepRoom", new StreamReader(zip.GetEntry("_serialized_content.xml").Open()).ReadToEnd());
            // The folder valvolio.corp holds no .fez afterwards, so the project was not also left
            // behind there.
            Assert.Empty(Directory.GetFiles(Path.Combine(data, "files", "valvolio.corp", "Projects"), "*.fez"));
        }

        [Fact]
        public void TakingOverALicenceFromAnotherDeviceIsRefusedAndTheAppStaysUnlicensed()
        {
            // The signed-in client of CloudTests, against the cloud stand-in, whose licence service refuses.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CloudTests).TypeHandle);
            // Unlike the other tests, this one runs in the test process: the activity is launched
            // directly and the UI loop is pumped by Settle.
            var activity = ActivityThread.Launch(LicenseManagementActivity.CreateIntent(null));
            var list = activity.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Gartatec.Resource.Id.recyclerView);
            var adapter = (RecyclerViewAdapter<IUserLicenseData>)list.GetAdapter();
            Settle(() => adapter.Data != null);
            Assert.Empty(adapter.Data);

            // As the cloud would list them: one held by this device, one by another.
            IUserLicenseData Licence(string id, string device)
            {
                var l = CloudFactory.Instance.CreateUserLicenseData();
                l.InstanceId = id;
                l.LicenseName = "Premium";
                l.Expiration = DateTime.UtcNow.AddYears(1);
                l.IsActived = true;
                l.ActivedDeviceId = device;
                return l;
            }
            // The rows are supplied by hand because the cloud lists none. One is activated on this
            // client's DeviceId and the other on a different device.
            adapter.Data = new List<IUserLicenseData> { Licence("here", M2Client.Instance.DeviceId), Licence("there", "another-device") };
            adapter.NotifyDataSetChanged();
            // RunPending lets the list bind and lay out both rows before their views are read.
            ActivityThread.RunPending();
            var rows = Enumerable.Range(0, 2).Select(i => list.FindViewHolderForAdapterPosition(i).ItemView).ToList();
            Assert.Equal(Android.Views.ViewStates.Invisible, rows[0].FindViewById(Gartatec.Resource.Id.activeTextView).Visibility);
            Assert.Equal("Activated (Current device)", rows[0].FindViewById<Android.Widget.TextView>(Gartatec.Resource.Id.statusTextView).Text);

            // The tap goes through the host's command parser, as the scripts in Run do, but on
            // this process's screen. Settle then waits until a dialog shows and the list has been
            // reloaded, empty, from the cloud.
            Host.Commands.Run("tap activeTextView", TextWriter.Null);
            Settle(() => ActivityThread.Windows.OfType<Dialog>().Any(d => d.IsShowing) && adapter.Data.Count == 0);

            var message = new StringWriter();
            Host.Screen.Print(message);
            Assert.Contains("TextView message \"No licence is available for this account.\"", message.ToString());
            Assert.False(M2Client.Instance.License.IsLicensed);
            // Finishing the activity and running the pending work closes it, so it does not stay
            // open for later tests of the same collection.
            activity.Finish();
            ActivityThread.RunPending();
        }

        /// <summary>Runs the UI loop until the condition holds (the work done off the UI thread has come back), at most 10 s.</summary>
        static void Settle(Func<bool> done)
        {
            // The condition is checked before each pass, so one that already holds pumps nothing.
            // After 10 s Settle gives up quietly, and a condition that never held shows up as a
            // failed assertion after it.
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
                ActivityThread.RunUntilIdle(20, 100);
        }
    }
}
