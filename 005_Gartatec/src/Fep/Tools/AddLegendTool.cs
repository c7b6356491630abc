using System.Reflection;
using Android.Graphics;
using Android.Text;
using Android.Views;

using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Views;
using Gartatec.Droid;
using Gartatec.Droid.Utils;
using Gartatec.Revertible;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Modeling;
using Gartatec.Droid.Firebase;

namespace Gartatec.Fep.Tools
{
	public class AddLegendTool : DiscreteTool
	{
		public AddLegendTool(ToolManager toolManager) : base(toolManager)
		{
		}

		/// <summary>
		/// Legend(name of slab) to be added.
		/// </summary>
		string _label;

		/// <summary>
		/// Note being placed.
		/// </summary>
		INote _note;

		/// <summary>
		/// Setup variables required to operate.
		/// When Enter, it receive parameters through object array.
		/// Put the received value into the variable
		/// </summary>
		/// <param name="args">Parameters must be passed when entering the tool..</param>
		public override void Enter(params object[] args)
		{
			base.Enter(args);

			// args[0] must be the label string.
			_label = (string)args[0];
		}
		// A tool operate when one drag pointer
		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			base.Pan(gestureRecognizer);

			PointF location = gestureRecognizer.GetLocation(0);
			// Offsets the point 48 device pixels up and to the left of the finger, so the label is
			// not hidden under it.
			Point2d point2d = new Point2d(location.X - 48, location.Y - 48);
			Point2d logicMovePoint = DeviceToLogical(point2d);
			// Gesture began
			if (gestureRecognizer.IsBegan)
			{
				// Create note
				_note = Shape.Factory.CreateNote(logicMovePoint, logicMovePoint, _label);
				_note.IsArrowVisible = false;

				// Set font information.
				_note.NoteFont.Name = TypefaceUtil.GetTypefaceName(Typeface.Default);
				// The size is stored as a FontSizeOption value and converted in Draw, not read as
				// points.
				_note.NoteFont.Size = 16;
				_note.NoteFont.Color = (uint)Color.Black.ToArgb();
			}
			else
			{
				_note.LabelPosition = _note.ArrowPosition = logicMovePoint;
				if (gestureRecognizer.IsDone)
				{
					// Add _note to LayerContext.Layer.Notes.
					AddLegend();
					// Firebase Analytics - Log Diagram Object Event
					FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject, FirebaseContent.Legend, FirebaseMethod.New);

					Clear();
					// Finish this tool's operation.
					Finish();
				}
			}
			RefreshToolView();
		}

		// Active model command manager to add _note to LayerContext.Layer.Notes.
		private void AddLegend()
		{
			using (CommandManagerDisposer manager = CommandManager.Start())
			{
				IShape shape = LayerContext.AddAnnotationHitTestShape(_note.ArrowPosition);
				IAnnotationArea area = shape as IAnnotationArea;
				if (area != null)
				{
					area.Notes.Add(_note);
				}
                else
                {
					ITopElevation topElevation = shape as ITopElevation;
					if (topElevation != null)
                    {
						topElevation.Floor.Notes.Add(_note);
					}
					else
                    {
						IPrism prism = shape as IPrism;
						if (prism != null)
						{
							prism.Floor.Notes.Add(_note);
						}
                        else
                        {
							LayerContext.Layer.Notes.Add(Shape.Factory.GetAsTopNote(_note));
						}
                    }
                }

				// Add the command for undo/redo
				CommandManager.Commit();
			}
		}
		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);
			
			// Draw note.
			if (_note != null)
			{
				using (TextPaint paint = new TextPaint())
				{
					// Set paint properties.
					paint.AntiAlias = true;
					paint.TextAlign = Paint.Align.Left;
					// Alpha of the overlay.
					paint.Alpha = DrawerManager.DrawScheme.Alpha;
					// FontSize holds a font size option, so convert it with GetFontSize.
					paint.TextSize = DrawScheme.GetFontSize( (FontSizeOption)(int)_note.NoteFont.Size, Coordinate);
					// Get Typeface fro fontName
					Typeface typeface = GetTypeFace(_note.NoteFont.Name);
					if (typeface != null)
					{
						paint.SetTypeface(typeface);
					}
					paint.Color = _note.NoteFont.Color.ToColor();

					System.Drawing.Size size = StringExtensions.MeasureStrings(_note.Label, paint);
					// Get the text position.
					Point2d point = GetTextLocation(_note, Coordinate.DeviceToLogical(size.ToSize2d()));
					// Draw information text.
					DrawHelper.DrawString(canvas, _note.Label, point, size.Width, paint);
				}
			}
		}
		Typeface GetTypeFace(string fontName)
        {
			// Looks up a static Typeface property by the stored font name and falls back to
			// Typeface.Default when none matches.
			PropertyInfo property = typeof(Typeface).GetProperty(fontName);
			if (null != property)
			{
				return (Typeface)property.GetValue(null);
			}
			else
			{
				return Typeface.Default;
			}
		}
		// Gets the position in which to draw the text.
		private Point2d GetTextLocation(INote note, Size2d size)
		{
			Point2d point;
			point = NoteExtender.GetTextLocation(note, size);
			return Coordinate.LogicalToDevice(point);
		}
		void Clear()
        {
			_note = null;
			// Resets the state so a later Draw skips the note.
			_label = string.Empty;
		}
	}
}
