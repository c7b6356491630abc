/*
 * Places an empty Text at the first tap or pan start and pushes the tool type held in EditTextTool
 * with it, then clears itself. The tool never commits a command of its own. The text sits half a
 * font size below the start point, and with no start point the tool finishes instead of editing.
 */
using System;
using System.Numerics;
using Gartatec.Sketchs.Gestures;
using Gartatec.Commands;

namespace Gartatec.Sketchs.Tools
{
    public class AddTextTool : Tool
    {
        public static Type EditTextTool;
        private Text Text { get; set; }

        public AddTextTool(ToolManager toolManager)
            : base(toolManager)
        {

        }

        protected override void DoTap(Vector2 point)
        {
            // Only the first gesture creates text; later taps do nothing until Clear resets Text.
            if (Text == null)
            {
                AddText();
            }
        }

        protected override void DoPan(Vector2 point, GestureRecognizerState state)
        {
            if (Text == null && state == GestureRecognizerState.Began)
            {
                AddText();
            }
        }

        protected override bool CanCommit => false;

        protected override Command CreateCommand()
        {
            return null;
        }

        protected override void Clear()
        {
            base.Clear();
            Text = null;
        }

        void AddText()
        {
            Text = new Text(string.Empty);
            Text.Info = Tool.PostCreateShape?.Invoke(Text);
            if (TextLocation != null)
            {
                Enviroments.Apply(Text);
                Text.Transform = Matrix3x2.CreateTranslation(TextLocation.Value);
                BeginEditing();
            }
            else
            {
                Finish();
            }
        }

        void BeginEditing()
        {
            if (EditTextTool == null)
            {
                throw new ArgumentNullException("edit tool type is null");
            }
            ToolManager.Push(EditTextTool, Text);
            // Clear runs after Push, so the edit tool keeps the Text while this tool lets go of
            // it.
            Clear();
        }

        Vector2? TextLocation => StartPoint == null ? null : (StartPoint + new Vector2(0, Text.FontSize * 0.5f));
    }
}
