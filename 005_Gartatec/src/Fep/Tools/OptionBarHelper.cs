/*
 * Builds the buttons shown on the drawing tools' option bar. Each factory method returns a new
 * OptionBarItem or ToggleOptionBarItem whose title string and icon drawable come from the resource
 * class aliased as R. Methods that take an Action also subscribe one handler to the item's Clicked
 * event, and that handler runs the action. This way the caller decides what a press does, while
 * the factory fixes only the look and the wiring. Nothing is cached, so two calls to the same
 * factory give two separate items, each with its own handler.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.Content;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Views;
using System;
using R = Gartatec.ValvoLio.Resource;

namespace Gartatec.Fep.Tools {
    public static class OptionBarHelper {

        /// <summary>
        /// No Clicked handler is attached here, so a press does nothing until the caller subscribes
        /// its own handler to the returned item.
        /// </summary>
        public static OptionBarItem CreateDisto() {
            return new OptionBarItem {
                Title = R.String.tool_tip_disto,
                ImageResource = R.Drawable.ic_dist_white_24dp
            };
        }

        public static ToggleOptionBarItem CreateKeypad() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_keypad,
                ImageResource = R.Drawable.ic_keyboard_white_24dp
            };
        }

        public static OptionBarItem CreateAddDoor() {
            return new OptionBarItem {
                Title = R.String.tool_tip_door,
                ImageResource = R.Drawable.ic_door_white_24dp
            };
        }
        public static ToggleOptionBarItem CreateMissingWall() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_wall,
                ImageResource = R.Drawable.ic_wall_white_24dp
            };
        }
        public static ToggleOptionBarItem CreateAutoTurnItem() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_continuous_ortho_line,
                ImageResource = R.Drawable.ic_auto_turn_24dp
            };
        }
        public static ToggleOptionBarItem CreateToggleDiagram() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_toggle_diagram,
                ImageResource = R.Drawable.ic_eye_white_24dp
            };
        }

        public static ToggleOptionBarItem CreateIsHorizontal() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_horizontal,
                ImageResource = R.Drawable.ic_wall_horizontal_white_24dp
            };
        }

        public static OptionBarItem CreateSwitchStartPoint() {
            return new OptionBarItem {
                Title = R.String.tool_tip_switch,
                ImageResource = R.Drawable.ic_swap_horiz_white_24dp
            };
        }
        public static ToggleOptionBarItem CreateTriangle(Context context) {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_triangle,
                ImageResource = R.Drawable.ic_change_history_white_24dp
            };
        }

        public static OptionBarItem CreateAlignOption() {
            return new OptionBarItem {
                Title = R.String.tool_tip_align,
                ImageResource = R.Drawable.ic_format_line_spacing_white_24dp
            };
        }

        public static OptionBarItem CreateDrawArc() {
            return new OptionBarItem {
                Title = R.String.tool_tip_arc,
                ImageResource = R.Drawable.ic_arc_white_24dp
            };
        }

        public static OptionBarItem CreateCloseShape() {
            return new OptionBarItem {
                Title = R.String.tool_tip_close,
                ImageResource = R.Drawable.ic_close_white_24dp
            };
        }

        public static ToggleOptionBarItem CreateLock4590() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_lock_45,
                ImageResource = R.Drawable.ic_lock_measureruler
            };
        }

        /// <summary>
        /// Uses the same title and icon as CreateSwitchDirection, so the two items look identical
        /// on the bar. They are still separate instances with no shared state.
        /// </summary>
        public static ToggleOptionBarItem CreateMeasureDirection() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_left_or_right,
                ImageResource = R.Drawable.ic_switch_measure_direction
            };
        }

        public static ToggleOptionBarItem CreateSwitchDirection() {
            return new ToggleOptionBarItem {
                Title = R.String.tool_tip_left_or_right,
                ImageResource = R.Drawable.ic_switch_measure_direction
            };
        }

        /// <summary>
        /// The lambda captures action and calls it through ?., so a null or omitted action leaves a
        /// handler that does nothing on click. The sender and event arguments are dropped, so the
        /// action cannot tell which item raised the click.
        /// </summary>
        public static ToggleOptionBarItem CreateMinusDistance(Action action = null) {
            var r = new ToggleOptionBarItem {
                Title = R.String.tool_tip_minus,
                ImageResource = R.Drawable.ic_remove_circle_outline_white_24dp
            };
            // The handler is subscribed once, at creation. Nothing in these factories removes it,
            // so it stays on the item for the item's whole life.
            r.Clicked += (s, e) => {
                action?.Invoke();
            };

            return r;
        }

        /// <summary>
        /// Only the icon is set here. Title keeps whatever default ToggleOptionBarItem gives it, so
        /// the caller must assign a title if the item needs one.
        /// </summary>
        public static ToggleOptionBarItem CreateKeepAngle(Action action = null) {
            var r = new ToggleOptionBarItem {
                ImageResource = R.Drawable.bluetooth
            };
            r.Clicked += (s, e) => {
                action?.Invoke();
            };

            return r;
        }

        /// <summary>
        /// Neither Title nor ImageResource is set, so the caller has to assign both before the item
        /// is shown. CreateSkipWall and CreateReset work the same way, differing only in name.
        /// </summary>
        public static OptionBarItem CreateNavigate(Action action = null) {
            var retVal = new OptionBarItem();
            retVal.Clicked += (s, e) => {
                action?.Invoke();
            };
            return retVal;
        }

        public static OptionBarItem CreateSkipWall(Action action = null) {
            var retVal = new OptionBarItem();
            retVal.Clicked += (s, e) => {
                action?.Invoke();
            };
            return retVal;
        }

        /// <summary>
        /// This method builds the same toggle as CreateSwitchArcItem, with the same title, icon and
        /// handler. The only difference is that action has no default value here. A null passed in
        /// is still tolerated, because the handler calls it through ?..
        /// </summary>
        public static ToggleOptionBarItem CreateArcSide(Action action) {
            var retVal = new ToggleOptionBarItem {
                Title = R.String.tool_tip_arc,
                ImageResource = R.Drawable.ic_arc_white_24dp
            };

            retVal.Clicked += (s, e) => {
                action?.Invoke();
            };

            return retVal;
        }

        /// <summary>
        /// A ToggleOptionBarItem is built, but the declared return type is OptionBarItem. Callers
        /// must cast the result to reach members that exist only on the toggle type.
        /// </summary>
        public static OptionBarItem CreateToggleElevationCorner(Action action) {
            var retVal = new ToggleOptionBarItem {
                Title = R.String.tool_tip_corner,
                ImageResource = R.Drawable.ic_corner_white_24dp
            };

            retVal.Clicked += (s, e) => {
                action?.Invoke();
            };

            return retVal;
        }

        public static OptionBarItem CreateReset(Action action) {
            var retVal = new OptionBarItem();
            retVal.Clicked += (s, e) => {
                action?.Invoke();
            };

            return retVal;
        }

        /// <summary>
        /// The item only forwards the press to action and undoes nothing itself. Any rollback of
        /// the tool's state has to happen inside the supplied action.
        /// </summary>
        public static OptionBarItem CreateCancel(Action action) {
            var retVal = new OptionBarItem {
                Title = R.String.tool_tip_cancel,
                ImageResource = R.Drawable.ic_cancel_white_24dp
            };
            retVal.Clicked += (s, e) => {
                action?.Invoke();
            };

            return retVal;
        }

        /// <summary>
        /// The icon starts as the no-point drawable, and nothing here swaps it when the item is
        /// pressed. Any change of icon to reflect the toggled state is left to the action or the
        /// caller.
        /// </summary>
        public static ToggleOptionBarItem CreateShowPoint(Action action = null) {
            var r = new ToggleOptionBarItem {
                Title = R.String.tool_tip_point,
                ImageResource = R.Drawable.ic_no_point_white_24dp
            };
            r.Clicked += (s, e) => {
                action?.Invoke();
            };

            return r;
        }

        /// <summary>
        /// The title and icon are the same as those of CreateDrawArc and CreateArcSide. The items
        /// can be told apart only by their type, their place on the bar and the action wired to
        /// them here.
        /// </summary>
        public static ToggleOptionBarItem CreateSwitchArcItem(Action action = null) {
            var r = new ToggleOptionBarItem {
                Title = R.String.tool_tip_arc,
                ImageResource = R.Drawable.ic_arc_white_24dp
            };
            r.Clicked += (s, e) => {
                action?.Invoke();
            };
            return r;
        }

        public static void Toggle(this HorzVert45Rule rule) {

        }
    }
}
