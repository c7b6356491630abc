/*
 * Lets the user drag an arrow across the diagram, then attaches a text note at the drag's end
 * points. While dragging, DoDraw shows the arrow with a placeholder label. When the pan ends with
 * both points set, EndPan opens the note details screen. Its result returns through
 * OnActivityResult, which on success builds the note from the returned settings and places it in
 * the shape under its label, and in every case resets and finishes the tool. The drag points must
 * therefore survive until the activity result arrives.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.GeometryLib;
using Gartatec.Droid.Utils;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.Tools
{
    public class AddCommentTool : DragDropTool
    {
        /// <summary>
        /// Request code passed to StartActivityForResult; OnActivityResult ignores results that
        /// carry any other code.
        /// </summary>
        public const int SETTINGS_REQUEST = 100;

        /// <summary>
        /// Fixed 15-unit, black, left-aligned paint, used only to measure and draw the preview
        /// label.
        /// </summary>
        private TextPaint _textPaint;

        public AddCommentTool(ToolManager toolManager)
            : base(toolManager)
        {
            _textPaint = InitTextPaint();
        }

        protected override void DoDraw(Canvas canvas)
        {
            // The arrow head is 10 device units converted to logical ones, so it looks the same
            // size at any zoom.
            var arrowLength = Coordinate.DeviceToLogical(10d);
            DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
            DrawHelper.DrawLineWithArrow(canvas, _endPoint.Value, _startPoint.Value, arrowLength, Coordinate, Paint);

            string text = Host.Activity.GetString(Resource.String.normal_fragment_comment_text);
            Vector2d dir = _endPoint.Value - _startPoint.Value;
            System.Drawing.Size size = text.MeasureStrings(_textPaint);
            Size2d logicalSize = Coordinate.DeviceToLogical(size.ToSize2d());

            Point2d location = _endPoint.Value;
            // For drag directions in quadrant 0 or 1, the label is shifted by one and a half text
            // heights along Y. In every case it is then centred on the end point; for example, a
            // 40 by 10 logical label moves by (-20, +15).
            if (dir.Angle.Quadrant == 1 || dir.Angle.Quadrant == 0)
            {
                location += new Vector2d(0, logicalSize.Height * 1.5);
            }
            location -= new Vector2d(logicalSize.Width / 2, 0);
            Point2d deviceLocation = Coordinate.LogicalToDevice(location);

            DrawHelper.DrawString(canvas, text, deviceLocation, (int)logicalSize.Width, _textPaint);
        }

        protected override void EndPan()
        {
            // A pan with no recorded start or end adds nothing and leaves the tool active.
            if (_startPoint.HasValue && _endPoint.HasValue)
            {
                PreAddComment();
            }
        }

        private void PreAddComment()
        {
            // The note itself is built only after this screen returns, in OnActivityResult.
            Intent intent = NoteDetailsActivity.CreateIntent(Host.Activity, null, null);
            Host.Activity.StartActivityForResult(intent, SETTINGS_REQUEST);
        }

        private void AddComment(Point2d start, Point2d end, Intent data)
        {
            // Creating the note and adding it to its owner happen inside one command, so they
            // commit as a single step.
            using (var dis = CommandManager.Start("", false))
            {
                string comment = NoteDetailsActivity.GetNoteComment(data);
                INote note = Shape.Factory.CreateNote(start, end, comment);
                note.IsArrowVisible = NoteDetailsActivity.IsArrowVisible(data);
                note.NoteFont.Name = NoteDetailsActivity.GetNoteFontName(data);
                note.NoteFont.Size = NoteDetailsActivity.GetNoteFontSize(data);
                note.NoteFont.Color = NoteDetailsActivity.GetNoteFontColor(data);
                // The owner is the shape hit at the note's label position. An annotation area
                // takes the note directly and a prism takes it on its floor. Anything else,
                // including no hit at all, puts it on the layer as a top-level note.
                IShape shape = LayerContext.AddAnnotationHitTestShape(note.LabelPosition, null);
                var area = shape as IAnnotationArea;
                if (area != null)
                {
                    area.Notes.Add(note);
                }
                else
                {
                    var prism = shape as IPrism;
                    if (prism != null)
                    {
                        prism.Floor.Notes.Add(note);
                    }
                    else
                    {
                        LayerContext.Layer.Notes.Add(Shape.Factory.GetAsTopNote(note));
                    }
                }
                CommandManager.Commit(false);
            }

            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject, FirebaseContent.Note, FirebaseMethod.Tool);
        }

        private TextPaint InitTextPaint()
        {
            return new TextPaint
            {
                AntiAlias = true,
                TextAlign = Paint.Align.Left,
                TextSize = 15.0f,
                Color = Color.Black,
            };
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            if (requestCode == SETTINGS_REQUEST)
            {
                if (resultCode == Android.App.Result.Ok)
                {
                    // Only an Ok result adds the note; the stored drag points are read here,
                    // before the tool state is reset below.
                    AddComment(_startPoint.Value, _endPoint.Value, data);
                }
                // These run for any result code, so cancelling the details screen also ends the
                // tool.
                Clear();
                Finish();
                RefreshToolView();
            }
        }
    }
}
