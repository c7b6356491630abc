/*
 * Runs a handle's work in two calls: Start, then Execute with an offset.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
    public interface IHandleExecuter
    {
        void Start(IHandle handle);
        void Execute(IHandle handle, Vector2 offset);
    }
}
