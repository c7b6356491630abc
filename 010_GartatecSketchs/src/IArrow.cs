/*
 * A line shape that also records which arrowhead style it uses.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
    public interface IArrow : ILine
    {
        ArrowStyle ArrowStyle { get; set; }
    }
}
