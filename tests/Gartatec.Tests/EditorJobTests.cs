using System.Diagnostics;
using System.IO;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Xunit;

namespace Gartatec.Tests
{
    // The editor job (002 DiagramActivity on a phone), reached through the start in a host process of its own.
    [Collection("Android host")]
    public class EditorJobTests
    {
        public EditorJobTests()
        {
            FepShape.Initialize(null);
        }

        [Fact]
        public void ARectangleRoomDrawnInTheEditorIsSavedWhenLeavingIt()
        {
            var data = Directory.CreateTempSubdirectory("gartatec-editor-").FullName;
            var host = Path.Combine(Path.GetDirectoryName(typeof(Host.Program).Assembly.Location), "Host.dll");
            var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{host}\" --data \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // Phone, a new project opened in the editor, the tools' "drag to size" (row 3), a square drag,
            // the room's details confirmed, then back to the list.
            run.StandardInput.Write("tap button1\ntap fab_add\ntype EditText Kitchen\ntap button1\nitem rv_diagrams 0\n"
                + "tap addImageView\nitem recyclerView 3\ntouch tool_view down 200 400\ntouch tool_view move 250 450\n"
                + "touch tool_view move 700 900\ntouch tool_view up 700 900\ntap positive_button\nscreen\nback\nback\nscreen\nquit\n");
            run.StandardInput.Close();
            var screen = run.StandardOutput.ReadToEnd();
            run.WaitForExit();

            Assert.DoesNotContain("error", screen);
            Assert.Contains("activity Gartatec.Fep.App.DiagramActivity \"Kitchen\"", screen);
            Assert.Contains("tool_action_undo(Undo), tool_action_redo(Redo) disabled", screen);
            Assert.StartsWith("activity Gartatec.Fep.App.DiagramsActivity", screen.Substring(screen.LastIndexOf("activity ")));

            IModel saved = Shape.Factory.CreateModel();
            saved.XmlZipBaseFolder = Path.Combine(data, "load");
            using (saved.CommandMgr.Init())
                ModelStore.Load(saved, Directory.GetFiles(data, "*.fez", SearchOption.AllDirectories).Single());
            var bounds = Assert.Single(saved.Layers[0].Rooms).Floor.GeoRegion.BoundingRect;
            // The drag from its first move (250, 450) to (700, 900): 450 pixels square at the editor's starting scale.
            Assert.Equal(bounds.Width, bounds.Height, 6);
            Assert.Equal(4167, bounds.Width, 0);
        }
    }
}
