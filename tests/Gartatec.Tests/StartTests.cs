using System.Diagnostics;
using System.IO;
using Xunit;

namespace Gartatec.Tests
{
    // The start: the host program in a process of its own (the app's start sets app-wide state), its
    // Application class, its launcher and the projects list, driven by the host's commands.
    public class StartTests
    {
        [Fact]
        public void TheAppOpensOnTheProjectsListWhereAnAddedProjectIsListed()
        {
            var data = Directory.CreateTempSubdirectory("gartatec-start-").FullName;
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // First the device type (it picks the licence's application id), then a new project.
            run.StandardInput.Write("tap button1\ntap fab_add\ntype EditText Kitchen\ntap button1\nscreen\nquit\n");
            run.StandardInput.Close();
            var screen = run.StandardOutput.ReadToEnd();
            run.WaitForExit();

            Assert.DoesNotContain("error", screen);
            Assert.Contains("activity Gartatec.Fep.App.DiagramsActivity", screen);
            Assert.Contains("rv_diagrams 1 items", screen);
            Assert.Contains("tv_project_title \"Kitchen\"", screen);
            Assert.Single(Directory.GetFiles(data, "*.fez", SearchOption.AllDirectories));
        }
    }
}
