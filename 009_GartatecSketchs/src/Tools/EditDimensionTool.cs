/*
 * Edits a dimension's label through a text dialog and turns the change into an undoable command.
 * Start records the dimension along with its current text and label placement, then opens the
 * dialog. The dialog's callback stores the entry and finishes the tool. CreateCommand applies the
 * new text, picks the placement from the label's width, and returns a macro of a text change plus
 * a placement change only when the placement moved.
 */
using System;
using System.Linq;
using Android.App;
using Gartatec.Commands;
using static Gartatec.Sketchs.Dimension;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Text;

namespace Gartatec.Sketchs.Tools
{
    public class EditDimensionTool : Tool
    {
        private Android.Views.View View
        {
            get
            {
                // Requires the tool manager's host to be an ISketchViewToolHost. Otherwise the
                // cast yields null and reading View throws.
                return (ToolManager.Host as ISketchViewToolHost).View;
            }
        }
        private Dimension _dimension;
        private TextLocations _startLocation;
        private string _originalText = string.Empty;
        private string _inputText;

        public EditDimensionTool(ToolManager toolManager) : base(toolManager)
        {
        }

        /// <summary>
        /// Only the dimension is checked, so the entered text may be empty.
        /// </summary>
        protected override bool CanCommit => _dimension != null;

        public override void Start(params object[] args)
        {
            var dimension = args.FirstOrDefault() as Dimension;
            if (dimension != null)
            {
                _dimension = dimension;
                //保存原有的TextLocation
                _startLocation = _dimension.TextLocation;
                _originalText = dimension.Text;
                ShowEditText(_originalText);
            }
        }

        protected virtual void ShowEditText(string oldValue)
        {
            var title = View.Context.GetString(Resource.String.input_text);
            NotificationHelper.ShowEditTextDialog(View.Context, title, (text) =>
            {
                this.SetInputValue(text);
                this.Finish();
            }, string.Empty);
        }

        protected void SetInputValue(string text)
        {
            _inputText = text;
        }

        /// <summary>
        /// Only the text fields are cleared; the dimension and the recorded placement stay as they
        /// are.
        /// </summary>
        protected override void Clear()
        {
            base.Clear();
            _originalText = string.Empty;
            _inputText = string.Empty;
        }

        /// <summary>
        /// The entered text is applied before the width check below, so the check uses the label
        /// bounds of the new text.
        /// </summary>
        protected override Command CreateCommand()
        {
            // 需要在Command中处理TextLocation的变化，否则会无法撤销
            _dimension.Text = _inputText;
            // Example: an arrow 100 wide with heads of length 10 leaves 80 between the heads. A
            // 90-wide label is therefore moved Up, and a 70-wide one keeps its starting placement.
            if (_dimension.TextShape.Bounds.Width > _dimension.Arrow.Bounds.Width - _dimension.Arrow.ArrowHeadLength * 2)
            {
                // 说明文本超出边界，强制将TextLocation变为Up
                _dimension.TextLocation = TextLocations.Up;
            }
            else
            {
                // Puts back the placement recorded at Start, in case an earlier check forced
                // Up.
                _dimension.TextLocation = _startLocation;
            }

            // Passes the target, the new value, the previous value, and the setter used to apply
            // either value.
            var textCommand = Command.Create<Dimension, string>(
                _dimension,
                _inputText,
                _originalText,
                (Dimension t, string v) => t.Text = v);

            // When the placement is unchanged, the macro holds only the text command.
            if (_startLocation != _dimension.TextLocation)
            {
                var textLocationCommand = Command.Create<Dimension, TextLocations>(
                    _dimension,
                    _dimension.TextLocation,
                    _startLocation,
                    (t, v) => t.TextLocation = v);

                return new MacroCommand(new[] { textCommand, textLocationCommand });
            }
            else
            {
                return new MacroCommand(new[] { textCommand });
            }
        }
    }
}
