/*
 * Tool host that also exposes the sketch, its command manager and its SketchEnviroments.
 */
using System.Numerics;
using Gartatec.Commands;

namespace Gartatec.Sketchs.Tools
{
    public interface ISketchToolHost : IToolHost
    {
        Sketch Sketch { get; }
        CommandManager CommandManager { get; }
        SketchEnviroments Enviroments { get; }
    }
}
