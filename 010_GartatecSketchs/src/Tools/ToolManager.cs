/*
 * Keeps one lazily created instance per tool type and a stack of suspended tool types. Select
 * switches tools outright: it finishes the old one and clears the stack. Push saves the current
 * type on the stack and starts another, and RestoreState, called from Tool.Finish, pops back to
 * it. Each change of CurrentToolType raises CurrentToolTypeChanged with the old and new types. The
 * view-space start point set by TouchBegin lives here so that all tools share it. Draw renders
 * every stacked tool and then the current one.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using SkiaSharp;

namespace Gartatec.Sketchs.Tools
{
    public class ToolManager
    {
        public IToolHost Host { get; set; }
        public event EventHandler<ToolTypeChangedEventArgs>? CurrentToolTypeChanged;
        public Vector2? StartPointInView { get; set; }

        Type _currentToolType;
        public Type CurrentToolType
        {
            get => _currentToolType;
            private set
            {
                // Setting the same type raises no event, and the args capture the old type before
                // the field is overwritten.
                if (value != _currentToolType)
                {
                    var args = new ToolTypeChangedEventArgs(_currentToolType, value);
                    _currentToolType = value;
                    CurrentToolTypeChanged?.Invoke(this, args);
                }
            }
        }

        readonly Dictionary<Type, ITool> _tools = new Dictionary<Type, ITool>();
        readonly Stack<Type> _toolStack = new Stack<Type>();

        public ToolManager()
        {

        }

        /// <summary>
        /// Assigns the field directly, so no change event fires for the initial tool.
        /// </summary>
        public ToolManager(Type toolType)
        {
            _currentToolType = toolType;
        }


        public void TouchBegin(Vector2 point)
        {
            StartPointInView = point;
        }

        private bool IsValidToolType(Type type)
        {
            return type.IsSubclassOf(typeof(ITool));
        }

        private ITool? CreateTool(Type toolType)
        {
            // The tool type needs a public constructor that accepts a ToolManager, and a type that
            // is not an ITool yields null.
            return Activator.CreateInstance(toolType, this) as ITool;
        }

        public ITool? CurrentTool => CurrentToolType == null ? null : GetTool(CurrentToolType);
        
        public ITool? GetTool(Type toolType)
        {
            // Instances are cached per type and reused, so a tool keeps its field values between
            // activations; a failed creation caches null.
            if(!_tools.TryGetValue(toolType, out var tool))
            {
                tool = CreateTool(toolType);
                _tools[toolType] = tool;
            }

            return tool;
        }

        public T? GetTool<T>() where T : class, ITool
        {
            return GetTool(typeof(T)) as T;
        }

        public void Select(Type toolType, params object[] args)
        {
            // Reselecting the current type is ignored, so that tool is neither finished nor
            // restarted.
            if(CurrentToolType == toolType)
            {
                return;
            }

            // Finish on the old tool calls RestoreState, which can pop a stacked type into
            // CurrentToolType and raise an event just before the next line overwrites it. The
            // stack is cleared afterwards.
            CurrentTool?.Finish();
            CurrentToolType = toolType;
            // CurrentTool is read after the type changes, so Start runs on the new tool with args.
            CurrentTool.Start(args);

            _toolStack.Clear();
        }

        public void Push(Type toolType, params object[] args)
        {
            if (CurrentToolType == toolType)
            {
                return;
            }

            // Unlike Select, this does not finish the current tool; its type is saved so that
            // Finish on the pushed tool can return to it.
            SaveState();
            
            CurrentToolType = toolType;
            CurrentTool.Start(args);
        }

        internal void SaveState()
        {
            _toolStack.Push(CurrentToolType);
        }

        internal void RestoreState()
        {
            // Popping an empty stack does nothing, and the current tool stays.
            if(_toolStack.Count > 0)
            {
                CurrentToolType = _toolStack.Pop();
            }
        }

        public void Draw(SKCanvas canvas)
        {
            if(_toolStack.Count > 0)
            {
                // Stack enumeration runs from the most recently pushed type down to the oldest,
                // and the current tool draws last, on top of them all.
                foreach (var toolType in _toolStack)
                {
                    GetTool(toolType).Draw(canvas);
                }
            }

            CurrentTool?.Draw(canvas);
        }
    }
}
