using Gartatec.Dimensions;

using Gartatec.Fep.Model;
using static Gartatec.Fep.Model.Shape;

namespace Gartatec.Fep.Templates
{
    /// <summary>
    /// All managers share one provider. Door and Window are loaded and seeded when their Path is
    /// first set; the other managers stay unloaded until ForceLoad.
    /// </summary>
    public static class TemplateManagers
    {
        public readonly static TemplateProvider TemplateProvider;

        public readonly static TemplateManager Room;
        public readonly static TemplateManager Cutout;
        public readonly static TemplateManager Stairway;
        public readonly static TemplateManager Door;
        public readonly static TemplateManager Window;
        public readonly static TemplateManager Shower;

        static TemplateManagers()
        {
            TemplateProvider = new TemplateProvider();

            Room = new TemplateManager(TemplateProvider);
            Cutout = new TemplateManager(TemplateProvider);
            Stairway = new TemplateManager(TemplateProvider);
            Door = new TemplateManager(TemplateProvider);
            Window = new TemplateManager(TemplateProvider);
            Shower = new TemplateManager(TemplateProvider);

            // The samples are appended after any shapes loaded from the user or default file, so a
            // later Save writes them back and each start adds another copy. The paths are set
            // after this class is first touched, so the loads wait for the first of them.
            Door.PathChanged += (s, e) => { if (Door.Shapes == null) InitializeDoorSamples(); };
            Window.PathChanged += (s, e) => { if (Window.Shapes == null) InitializeWindowSamples(); };
        }

        private static void InitializeWindowSamples()
        {
            Window.ForceLoad();
            var win = Factory.CreateWindow();
            // Sample window is 2'11" wide by 4'11" high, with its altitude set to 2 feet.
            win.Width = Length.FromFeetInches(2, 11).Value;
            win.Height = Length.FromFeetInches(4, 11).Value;
            win.Altitude = Length.FromFeet(2).Value;
            win.Label = "Window";
            // Update is called after every property is set, before the shape goes into the
            // collection.
            win.Update();
            Window.Shapes.Add(win);
        }

        static void InitializeDoorSamples()
        {
            // ForceLoad is needed first so Shapes is not null when the samples are added.
            Door.ForceLoad();


            var shapes = Door.Shapes;
            var normalDoor = CreateDoor(2, 8);
            normalDoor.Style = DoorStyle.Common;
            normalDoor.Label = "Common";
            normalDoor.Update();
            shapes.Add(normalDoor);

            var noLeafDoor = CreateDoor(2, 8);
            noLeafDoor.Style = DoorStyle.NoLeaf;
            noLeafDoor.Label = "NoLeaf";
            noLeafDoor.Update();
            shapes.Add(noLeafDoor);

            // French 5'4", sliding 6'0" and double-folding 4'0" wide; the common, no-leaf, folding
            // and pocket samples are 2'8".
            var frenchDoor = CreateDoor(5, 4);
            frenchDoor.Style = DoorStyle.French;
            frenchDoor.Label = "French";
            frenchDoor.Update();
            shapes.Add(frenchDoor);


            var slidingDoor = CreateDoor(6, 0);
            slidingDoor.Style = DoorStyle.Sliding;
            slidingDoor.Label = "Sliding";
            slidingDoor.Update();
            shapes.Add(slidingDoor);

            var foldingDoor = CreateDoor(2, 8);
            foldingDoor.Style = DoorStyle.Folding;
            foldingDoor.Label = "Folding";
            foldingDoor.Update();
            shapes.Add(foldingDoor);

            var dblFoldingDoor = CreateDoor(4, 0);
            dblFoldingDoor.Style = DoorStyle.DoubleFolding;
            dblFoldingDoor.Label = "Dbl-Folding";
            dblFoldingDoor.Update();
            shapes.Add(dblFoldingDoor);

            var pocketDoor = CreateDoor(2, 8);
            pocketDoor.Style = DoorStyle.Pocket;
            pocketDoor.Label = "Pocket";
            pocketDoor.Update();
            shapes.Add(pocketDoor);
        }

        // every sample door is 6'8" high
        private static IDoor CreateDoor(int widthFeet, int widthInches)
        {
            var door = Factory.CreateDoor();
            door.Width = Length.FromFeetInches(widthFeet, widthInches).Value;
            door.Height = Length.FromFeetInches(6, 8).Value;
            return door;
        }
    }
}
