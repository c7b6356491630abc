/*
 * Checks how the command manager handles a cleared history inside an open command. A helper builds
 * a 4 x 3 m room with a door in one committed command. The test then changes the label on both
 * sides of ClearHistory and leaves the second command without Commit.
 */
using System.IO;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Xunit;

namespace Gartatec.Tests
{
    public class ModelFileTests
    {
        public ModelFileTests()
        {
            // Shapes in these tests come from Shape.Factory, so the shape setup runs in the
            // constructor before each test.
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
                // The door sits on the room's first floor line: 500 from its start, 900 wide and
                // 2000 high.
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
        public void CancelTakesBackTheChangesOfTheCommandSinceTheHistoryWasCleared()
        {
            IModel model = NewModel(Path.GetTempPath());
            IRoom room = AddRoomWithDoor(model);
            using (model.CommandMgr.Start())
            {
                room.Label = "Hall";
                // The clear keeps "Hall" and empties the history, so ending the block without
                // Commit takes back only "Store", the change made after it.
                model.CommandMgr.ClearHistory();
                room.Label = "Store";
                // a disposer left open ends without Commit
            }
            Assert.Equal("Hall", room.Label);
            Assert.Equal(0, model.CommandMgr.HistoryCount);
        }
    }
}
