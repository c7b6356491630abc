/*
 * Plain holder that pairs a title and curb side value with a shape.
 */
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App
{
    public class GroupInfo
    {
        public string Title;
        public ushort CurbSide;
        public IShape Shape;
    }
}
