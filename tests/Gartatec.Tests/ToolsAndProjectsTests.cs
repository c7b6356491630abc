using System;
using System.IO;
using System.Linq;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Tools;
using Gartatec.GeometryLib;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;
using CommandManager = Gartatec.Commands.CommandManager;

namespace Gartatec.Tests
{
    public class ToolsAndProjectsTests
    {
        // Places each point the way the room tool does: set the pending point, then let the current state locate it.
        static PolygonMeasurer Measure(params (double X, double Y)[] points)
        {
            var measurer = new PolygonMeasurer();
            var commands = new CommandManager();
            foreach (var p in points)
            {
                measurer.CurrentPoint = new Point2d(p.X, p.Y);
                Assert.True(measurer.IsCurrentPointValid);
                measurer.CurrentLocateState.Locate(commands);
            }
            return measurer;
        }

        [Fact]
        public void RoomMeasurerClosesARectangleIntoItsCornersAndWalls()
        {
            var measurer = Measure((0, 0), (4000, 0), (4000, 3000), (0, 3000));

            Assert.True(measurer.CanClose);
            var walls = measurer.ToClosedLines().ToList();
            Assert.Equal(new[] { new Point2d(0, 0), new Point2d(4000, 0), new Point2d(4000, 3000), new Point2d(0, 3000) },
                walls.Select(w => w.From));
            Assert.Equal(new[] { 4000.0, 3000, 4000, 3000 }, walls.Select(w => w.Length));
        }

        [Fact]
        public void RoomMeasurerRefusesSidesThatCrossTheOutline()
        {
            var measurer = Measure((0, 0), (4000, 0), (4000, 3000));
            measurer.CurrentPoint = new Point2d(2000, -1000);
            Assert.False(measurer.IsCurrentPointValid);

            // A bow tie: the closing side would cross the second side.
            var bowTie = Measure((0, 0), (4000, 0), (0, 3000), (4000, 3000));
            Assert.False(bowTie.CanClose);

            // Traced backwards from the start point, the new corners go to the front and still close.
            var reversed = Measure((0, 0), (4000, 0));
            reversed.IsReversed = true;
            foreach (var p in new[] { new Point2d(0, 3000), new Point2d(4000, 3000) })
            {
                reversed.CurrentPoint = p;
                Assert.True(reversed.IsCurrentPointValid);
                reversed.CurrentLocateState.Locate(new CommandManager());
            }
            Assert.True(reversed.CanClose);
            Assert.Equal(new Point2d(4000, 3000), reversed.GetLastPoint());
        }

        [Fact]
        public void SnapRulesCombineAndForgetTheLastMatch()
        {
            var horizontal = new AlmostHorVertRule { ReferencePoint = new Point2d(0, 0) };
            var vertical = new AlmostHorVertRule { ReferencePoint = new Point2d(1000, 1000) };
            var both = new AndRule(horizontal, vertical);

            Assert.Equal(new Point2d(1000, 0), both.Align(new Point2d(1010, 20)));
            Assert.True(both.IsAligned);

            var p2p = new PointToPointRule { ReferencePoint = new Point2d(0, 0), Length = 50 };
            Assert.Equal(new Point2d(0, 0), p2p.Align(new Point2d(30, 30)));
            Assert.True(p2p.IsAligned);
            Assert.Equal(new Point2d(300, 300), p2p.Align(new Point2d(300, 300)));
            Assert.False(p2p.IsAligned);
        }
    }

    // The cloud client is one per process, so the tests that sign it in run one after another.
    [Collection("M2Client")]
    public class ProjectManagerTests
    {
        static readonly IM2Client Client = M2Client.Instance;

        static ProjectManagerTests()
        {
            // As the app starts the project store and signs the cloud client in, against the cloud stand-in.
            ProjectHelper.RegisterModelCreateEvent();
            Client.ApplicationId = "M2_Droid_Phone";
            Client.ProjectFileExtension = ".fez";
            Client.ServerRootUrl = Cloud.CloudServer.Start();
            Client.ClientRootPath = Path.Combine(Path.GetTempPath(), "projects" + Guid.NewGuid().ToString("N"));
            Assert.True(Client.CloudLogin("tester@example.com", "secret", out _, out string msg), msg);
        }

        public ProjectManagerTests()
        {
            FepShape.Initialize(null);
        }

        [Fact]
        public void ProjectGoesToTheRecycleBinAndComesBack()
        {
            var projects = new ProjectManager();
            projects.ReloadMeta();
            projects.ConvertToProjects();
            // As the diagram list does before a delete.
            projects.BeforeDelete += (s, e) => RecycleBinHelper.CopyProjectToRecycleBin(e.Project.Id);

            var added = projects.AddNew("Kitchen");
            Assert.True(Client.ProjectMgr.SaveProject(added.Item1));
            ProjectInfo kitchen = added.Item2;
            Assert.Same(kitchen, projects.Projects[0]);

            // Renamed as the diagram list does, then read back from the store.
            Client.ProjectMgr.GetProject(kitchen.Id).CloudSyncMeta.Name = "Bathroom";
            Client.ProjectMgr.SaveProjectMetas(kitchen.Id, true);
            projects.ReloadMeta();
            projects.ConvertToProjects();
            ProjectInfo bathroom = projects.Projects.Single(p => p.Id == kitchen.Id);
            Assert.Equal("Bathroom", bathroom.Name);
            Assert.Equal("Bathroom copy", projects.DuplicateDiagram(bathroom).Name);

            projects.DeleteProject(projects.Projects.IndexOf(bathroom));
            Assert.DoesNotContain(projects.Projects, p => p.Id == kitchen.Id);
            string binned = Directory.GetFiles(RecycleBinHelper.Folder).Single();

            // Restored as the recycle bin screen does: imported under the name it was binned with.
            string name = (Client.ProjectMgr.LoadProjectMetas(binned) as ICloudSyncMetas).CloudSyncMeta.Name;
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fez");
            File.Copy(binned, copy);
            ProjectInfo restored = projects.Import(copy, name);
            Assert.Equal("Bathroom", restored.Name);
            Assert.Same(restored, projects.Projects[0]);
            Assert.NotNull(Client.ProjectMgr.LoadProject(restored.Id));
        }
    }
}
