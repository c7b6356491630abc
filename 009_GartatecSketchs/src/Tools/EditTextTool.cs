/*
 * Edits a text shape's value through a dialog prefilled with the current value. Non-empty input is
 * written to the shape at once. The command then either records a value change, for a shape
 * already placed in the sketch, or adds the shape if it is new.
 */
using System;
using System.Linq;
using Android.App;
using Gartatec.Commands;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Text;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class EditTextTool : Tool
    {
        private Android.Views.View View
        {
            get
            {
                // Requires the tool manager's host to be an ISketchViewToolHost; otherwise reading
                // View throws.
                return (ToolManager.Host as ISketchViewToolHost).View;
            }
        }
        private Text _text;
        private string _originalText = string.Empty;
        private string _inputText;
        public EditTextTool(ToolManager toolManager) : base(toolManager)
        {
        }
        /// <summary>
        /// Empty input leaves the shape unchanged and blocks commit.
        /// </summary>
        protected override bool CanCommit => _text != null && !string.IsNullOrEmpty(_inputText);
        public override void Start(params object[] args)
        {
            base.Start(args);
            var text = args.FirstOrDefault() as Text;
            if (text != null)
            {
                _text = text;
                _originalText = _text.Value;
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
            }, oldValue);
        }

        protected void SetInputValue(string value)
        {
            _inputText = value;
            // The shape shows the new value before any command exists; the command keeps the
            // original value alongside it.
            if (!string.IsNullOrEmpty(_inputText))
                _text.Value = _inputText;
        }

        protected override void Clear()
        {
            base.Clear();
            // _text is kept, so only the two strings return to empty.
            _originalText = string.Empty;
            _inputText = string.Empty;
        }

        protected override Command CreateCommand()
        {
            if(_text.Parent != null)
            {
                // 原文本对象已经添加到图形层次中，则命令需要记录属性值修改，而不是添加对象
                return Command.Create<Text, string>(
                    _text,
                    _inputText,
                    _originalText,
                    (Text o, string v) => o.Value = v);
            }
            else
            {
                // 文本对象是新的，则命令只需要添加对象
                return CreateAddShapeCommand(_text);
            }
        }
    }
}
