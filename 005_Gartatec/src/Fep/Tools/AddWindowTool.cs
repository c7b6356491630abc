/*
 * Places windows into walls on top of the shared opening-tool behaviour. Enter takes the template
 * window, and InitializeWallUnit creates a window wall unit whose width, height and altitude come
 * from the settings defaults or from the template. An analytics event is logged after each added
 * wall unit.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System;
using Gartatec.Droid.Firebase;

namespace Gartatec.Fep.Tools
{
    public class AddWindowTool : OpeningTool
    {
        #region Fields

        public Func<IWindow, bool> UseDefaultSizeFunc;

        private IWindow _window;

        #endregion Fields

        public AddWindowTool(ToolManager toolManager)
            : base(toolManager)
        {
            PostAddWallUnit = (w) => {
                #region 打点
                FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                    FirebaseEvent.AddDiagramObject,
                    FirebaseContent.Window,
                    FirebaseMethod.ToolBar);
                #endregion
            };
        }

        public override void Enter(params object[] args)
        {
            // The first argument is required; unlike the door tool, there is no path for zero
            // arguments.
            _window = args[0] as IWindow;
            base.Enter(args);
        }

        public override void InitializeWallUnit()
        {
            // Defaults apply when the predicate is unset or returns true.
            if (UseDefaultSizeFunc == null || UseDefaultSizeFunc(_window))
            {
                _width = Shape.Settings.DefaultWindowWidth.Value;
                _height = Shape.Settings.DefaultWindowHeight.Value;
                _altitude = Shape.Settings.DefaultWindowAltitude.Value;
            }
            else
            {
                _width = _window.Width;
                _height = _window.Height;
                _altitude = _window.Altitude;
            }

            _wallUnit = FepShapeFactory.Instance.CreateWindow();
            _wallUnit.Width = _width;
            _wallUnit.Height = _height;
            // The label is copied from the template even when the default sizes are used.
            _wallUnit.Label = _window.Label;
            (_wallUnit as IWindow).Altitude = _altitude;
        }
    }
}
