/*
 * Host interface whose only member, Refresh, takes no arguments and returns nothing.
 */
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public interface IToolHost
    {
        void Refresh();
    }
}
