/*
 * Holds an editable snapshot of one room for a details form. The constructor copies label,
 * duplication, one shared wall height and the floor's self coving size, and turns area,
 * perimeters, door count and wall area into display strings through RoomHelper. SetWallHeight
 * writes a valid height back into the room's walls and refreshes the wall area string.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Dimensions;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.ValvoLio.Setting;
using Gartatec.Measurement;

namespace Gartatec.Fep.ShapeDetails
{
    public class RoomDetailsInfo
    {
        public IRoom Room { get; set; }

        public string RoomLabel { get; set; }

        public double RoomHeight { get; set; }

        public int Duplication { get; set; }

        public bool IsPreAddRoom { get; set; }

        public double PreSelfCovingSize { get; set; }
        public bool IsShowRoomLabelEntry { get; set; }

        public string RoomArea { get; set; }

        public string RoomLessDoorPerimeter { get; set; }

        public string DoorCount { get; set; }

        public string Pemimeter { get; set; }
        public string WallArea { get; set; }

        public bool AddRoomOutside { get; set; } = false;
        public bool IsDifferentSize { get; set; }

        /// <summary>
        /// Bounds for SetWallHeight run from 0 ft 1 in to 99 ft 0 in; a height outside them is
        /// dropped without any change.
        /// </summary>
        private static readonly Length MinWallHeight = Length.FromFeetInches(0, 1);
        private static readonly Length MaxWallHeight = Length.FromFeetInches(99, 0);

        public RoomDetailsInfo(IRoom room)
        {
            Room = room;
            RoomLabel = room.Label;
            Duplication = room.Duplication;

            // GetRoomHeight also sets IsDifferentSize as a side effect, so the flag is only
            // meaningful after this call.
            RoomHeight = GetRoomHeight(room);
            PreSelfCovingSize = GetSelfCovingSize(room);
            IsShowRoomLabelEntry = Setting.IsShowRoomLabelEntry;

            WallArea = RoomHelper.GetWallArea(room).AreaToString();
            DoorCount = RoomHelper.GetDoorCount(room).ToString();
            RoomLessDoorPerimeter = RoomHelper.GetRoomLessDoorPerimeter(room).LengthToString();
            Pemimeter = RoomHelper.GetPemimeter(room).LengthToString();

            RoomArea = RoomHelper.GetArea(room).AreaToString();
        }

        public void SetWallHeight(double height)
        {
            // The height is compared with the bounds' Value, so it is expected in the same unit. A
            // height below 1 inch returns here and leaves the walls, RoomHeight and
            // IsDifferentSize untouched.
            if (height < MinWallHeight.Value || height > MaxWallHeight.Value)
            {
                return;
            }
            IsDifferentSize = false;
            RoomHeight = height;
            var walls = Room.Walls;
            foreach (var wall in walls)
            {
                if (wall.Height != height)
                {
                    wall.Height = height;
                }
            }
            Room.UpdateWall(true, true);
            // WallArea is the only string recomputed here; the other display strings keep their
            // constructor values.
            WallArea = RoomHelper.GetWallArea(Room).AreaToString();
        }

        private double GetSelfCovingSize(IRoom room)
        {
            var floor = room.Floor as IFepFloor;
            // A floor without a self coving size yields 0.0.
            return floor.SelfCovingSize.HasValue ? floor.SelfCovingSize.Value : 0.0;
        }

        private double GetRoomHeight(IRoom room)
        {
            var walls = new List<IWall>(room.Walls);
            if (walls.Count == 0)
            {
                return 0.0;
            }
            // Heights 8, 8 and 8 return 8. Heights 8 and 9 set IsDifferentSize and return 0.0. A
            // room with no walls returns 0.0 and leaves the flag false.
            var isSame = walls.All(w => w.Height == walls[0].Height);
            if (isSame)
            {
                return walls[0].Height;
            }
            IsDifferentSize = true;
            return 0.0;
        }
    }
}
