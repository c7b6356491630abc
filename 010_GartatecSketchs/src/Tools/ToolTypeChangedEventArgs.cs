/*
 * Carries the tool types before and after a ToolManager switch. OldType can be null when the
 * manager started without a tool type.
 */
using System;
using Gartatec.Sketchs.Skia;

namespace Gartatec.Sketchs.Tools
{
    public class ToolTypeChangedEventArgs : EventArgs
    {
        public Type OldType { get; private set; }
        public Type NewType { get; private set; }

        public ToolTypeChangedEventArgs(Type oldType, Type newType)
        {
            OldType = oldType;
            NewType = newType;
        }
    }
}
