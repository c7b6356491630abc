/*
 * Holds data for one door: its host line, a position, a width and a FromLeft flag, with no logic
 * of its own.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    class TempDoor
    {
        public Line2d Line { get; set; }
        public double Position { get; set; }
        public double Width { get; set; }
        public bool FromLeft { get; set; }
    }

}
