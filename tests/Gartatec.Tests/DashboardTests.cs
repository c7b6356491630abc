using System.Diagnostics;
using System.IO;
using Xunit;

namespace Gartatec.Tests
{
    // The project dashboard, the account drawer and the app settings, through the start: the host
    // program in a process of its own, driven by its commands; a second run reads what the first kept.
    [Collection("Android host")]
    public class DashboardTests
    {
        static string Run(string data, string commands)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            run.StandardInput.Write(commands + "quit\n");
            run.StandardInput.Close();
            var screen = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            Assert.DoesNotContain("error", screen);
            return screen;
        }

        // The device type, then a project named Kitchen.
        const string Start = "tap button1\ntap fab_add\ntype EditText Kitchen\ntap button1\n";

        [Fact]
        public void AProjectRenamedOnItsDashboardIsListedUnderItsNewName()
        {
            var data = Directory.CreateTempSubdirectory("gartatec-dashboard-").FullName;
            var screen = Run(data, Start + "tap rl_dashboard\nmenu rename_menu\ntype EditText Pantry\ntap button1\nback\nscreen\n");

            Assert.Contains("activity Gartatec.Fep.App.DiagramsActivity", screen);
            Assert.Contains("tv_project_title \"Pantry\"", screen);
            Assert.DoesNotContain("\"Kitchen\"", screen);
        }

        [Fact]
        public void ContactInfoEditedOnTheDashboardIsKeptWhenItCloses()
        {
            var data = Directory.CreateTempSubdirectory("gartatec-dashboard-").FullName;
            Run(data, Start + "tap rl_dashboard\ntap edit_textview\ntap Name\ntype EditText Ann Smith\ntap button1\nback\nback\n");

            Assert.Contains("contact_name_textview \"Ann Smith\"", Run(data, "tap rl_dashboard\nscreen\n"));
        }
    }
}
