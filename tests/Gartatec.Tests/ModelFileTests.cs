using System;
using System.IO;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using Xunit;

namespace Gartatec.Tests
{
    public class ModelFileTests
    {
        public ModelFileTests()
        {
            FepShape.Initialize(null);
        }

        static IModel NewModel(string folder)
        {
            IModel model = Shape.Factory.CreateModel();
            model.XmlZipBaseFolder = folder;
            return model;
        }

        static IRoom AddRoomWithDoor(IModel model)
        {
            IRoom room;
            using (model.CommandMgr.Start())
            {
                room = Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(new Size2d(4000, 3000))));
                room.Label = "Kitchen";
                model.Layers[0].Rooms.Add(room);
                IDoor door = Shape.Factory.CreateDoor();
                door.FloorLine = room.Floor.FloorLines.First();
                door.Position = 500;
                door.Width = 900;
                door.Height = 2000;
                door.FromLeft = true;
                door.Update();
                room.AddWallUnit(door);
                model.CommandMgr.Commit();
            }
            return room;
        }

        [Fact]
        public void ProjectSavedToFezLoadsBackTheSame()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fez" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            IModel model = NewModel(Path.Combine(dir, "a"));
            IRoom room = AddRoomWithDoor(model);
            string file = Path.Combine(dir, "plan.fez");

            Assert.True(ModelStore.Save(model, file));

            IModel loaded = NewModel(Path.Combine(dir, "b"));
            using (loaded.CommandMgr.Init())
                ModelStore.Load(loaded, file);

            IRoom room2 = Assert.Single(loaded.Layers[0].Rooms);
            Assert.Equal("Kitchen", room2.Label);
            Assert.Equal(room.Floor.GeoRegion.SignedArea, room2.Floor.GeoRegion.SignedArea, 6);
            IDoor door = Assert.IsAssignableFrom<IDoor>(Assert.Single(room2.OwnWallUnits));
            Assert.Equal(900, door.Width, 6);
            Assert.Equal(500, door.Position, 6);
            Assert.Same(room2.Floor.FloorLines.First(), door.FloorLine);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UndoAndRedoOfAShapeChange()
        {
            IModel model = NewModel(Path.GetTempPath());
            IRoom room = AddRoomWithDoor(model);
            using (model.CommandMgr.Start())
            {
                room.Label = "Hall";
                model.CommandMgr.Commit();
            }

            model.CommandMgr.Undo();
            Assert.Equal("Kitchen", room.Label);
            model.CommandMgr.Undo();
            Assert.Empty(model.Layers[0].Rooms);
            Assert.Null(room.Parent);

            model.CommandMgr.Redo();
            Assert.Same(room, Assert.Single(model.Layers[0].Rooms));
            model.CommandMgr.Redo();
            Assert.Equal("Hall", room.Label);
            Assert.False(model.CommandMgr.CanRedo);
        }

        [Fact]
        public void CancelTakesBackTheChangesOfTheCommand()
        {
            IModel model = NewModel(Path.GetTempPath());
            IRoom room = AddRoomWithDoor(model);
            using (model.CommandMgr.Start())
            {
                room.Label = "Hall";
                // a disposer left open ends without Commit
            }
            Assert.Equal("Kitchen", room.Label);
            Assert.Equal(1, model.CommandMgr.HistoryCount);
        }
    }
}
