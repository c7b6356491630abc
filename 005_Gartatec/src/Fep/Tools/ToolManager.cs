using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    /// <summary>
    /// Holds one cached instance per tool type and a stack of tools interrupted by Push. The
    /// views hand their touches and gestures to CurrentTool.
    /// </summary>
    public class ToolManager
    {
        public IToolHost Host { get; set; }

        /// <summary>
        /// Fires only on a real change of the current tool type.
        /// </summary>
        public event EventHandler CurrentToolTypeChanged;

        private Type _currentToolType;
        public Type CurrentToolType
        {
            get { return _currentToolType; }
            private set
            {
                if (value != _currentToolType)
                {
                    _currentToolType = value;
                    CurrentToolTypeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private readonly Dictionary<Type, Tool> _tools = new Dictionary<Type, Tool>();
        private readonly Stack<Type> _toolStack = new Stack<Type>();

        /// <summary>
        /// The editor starts in the select tool, the one it returns to.
        /// </summary>
        public ToolManager() : this(typeof(SelectTool))
        {
        }

        /// <summary>
        /// Sets the field directly, so no change event fires and the tool is entered only when
        /// it is first selected or restored to.
        /// </summary>
        public ToolManager(Type toolType)
        {
            _currentToolType = toolType;
        }

        public Tool CurrentTool => _currentToolType == null ? null : GetTool(_currentToolType);

        public bool IsToolPushed => _toolStack.Count > 0;

        /// <summary>
        /// Tool types need a constructor taking a ToolManager. Instances are created lazily and
        /// reused, so a tool keeps its state across switches.
        /// </summary>
        public Tool GetTool(Type toolType)
        {
            if (!_tools.TryGetValue(toolType, out var tool))
            {
                tool = (Tool)Activator.CreateInstance(toolType, this);
                _tools[toolType] = tool;
            }
            return tool;
        }

        /// <summary>
        /// The tool the current one was pushed from, or null when nothing was pushed.
        /// </summary>
        public Tool GetTopPushedTool()
        {
            return _toolStack.Count > 0 ? GetTool(_toolStack.Peek()) : null;
        }

        /// <summary>
        /// Interrupted tools, the first pushed first, so the latest one draws over the others.
        /// </summary>
        public IEnumerable<Tool> GetPushedTools()
        {
            return _toolStack.Reverse().Select(GetTool).ToList();
        }

        /// <summary>
        /// The current tool when it is a discrete tool, else the nearest discrete tool that a
        /// pushed tool interrupted.
        /// </summary>
        public DiscreteTool GetCurrentDiscreteTool()
        {
            if (CurrentTool is DiscreteTool current)
                return current;
            return _toolStack.Select(GetTool).OfType<DiscreteTool>().FirstOrDefault();
        }

        /// <summary>
        /// Leaves the current tool and every interrupted one, then enters the new tool with the
        /// arguments. Selecting the current type again enters it again with the new arguments.
        /// </summary>
        public void Select(Type toolType, params object[] args)
        {
            CurrentTool?.Leave();
            while (_toolStack.Count > 0)
                GetTool(_toolStack.Pop()).Leave();

            CurrentToolType = toolType;
            CurrentTool.Enter(args);
        }

        /// <summary>
        /// Unlike Select, the current tool is not left: it is told of the push and saved so
        /// RestoreState can return to it.
        /// </summary>
        public void Push(Type toolType, params object[] args)
        {
            if (CurrentToolType == toolType)
                return;

            if (_currentToolType != null)
            {
                CurrentTool.WillPushTool(toolType);
                _toolStack.Push(_currentToolType);
            }
            CurrentToolType = toolType;
            CurrentTool.Enter(args);
        }

        /// <summary>
        /// Leaves the current tool and returns to the one it was pushed from, which learns the
        /// type it was restored from and the arguments. With an empty stack nothing changes.
        /// </summary>
        public void RestoreState(params object[] args)
        {
            if (_toolStack.Count == 0)
                return;

            var fromType = _currentToolType;
            CurrentTool.Leave();
            // Leaving ends a discrete tool's action mode, and the host finishes the tool then,
            // which restores it already.
            if (_currentToolType != fromType || _toolStack.Count == 0)
                return;
            CurrentToolType = _toolStack.Pop();
            CurrentTool.RestoredFrom(fromType, args);
        }
    }
}
