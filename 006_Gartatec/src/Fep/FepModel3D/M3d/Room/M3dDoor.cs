/*
 * Holds plain data for a door in a 3D room: a door leaf made with it, plus position, width, height
 * and a merge flag. All of these values start at zero or false. The setters store values as given,
 * with no range checks.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dDoor
    {
        /// <summary>
        /// This field is readonly and set only in the constructor, so DoorLeaf always returns the
        /// same instance and changes to the leaf happen in place.
        /// </summary>
        private readonly M3dDoorLeaf doorLeaf;
        private double position;
        private double width;
        private double height;
        private bool isMergeHalfBottomAreaToFloor;

        public M3dDoor()
        {
            doorLeaf = new M3dDoorLeaf();
            position = 0.0;
            width = 0.0;
            height = 0.0;
            isMergeHalfBottomAreaToFloor = false;
        }

        public M3dDoorLeaf DoorLeaf
        {
            get { return doorLeaf; }
        }

        public double Position
        {
            get { return position; }
            set { position = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        public bool IsMergeHalfBottomAreaToFloor
        {
            get { return isMergeHalfBottomAreaToFloor; }
            set { isMergeHalfBottomAreaToFloor = value; }
        }
    }
}
