/*
 * Tests sketch editing: a hidden shape is skipped by hit testing, an arrow drawn by pan gestures
 * and a text placed by a tap both render over a photo, and undo removes the text. Host supplies
 * the sketch, command manager and drawing settings that the tools use. TypedTextTool answers the
 * text dialog without UI, and InkIn counts non-white pixels inside a rectangle of a rendered
 * image.
 */
using System.Linq;
using System.Numerics;
using Gartatec.Commands;
using Gartatec.Sketchs;
using Gartatec.Sketchs.Gestures;
using Gartatec.Sketchs.Skia;
using Gartatec.Sketchs.Tools;
using SkiaSharp;
using Xunit;

namespace Gartatec.Tests
{
    public class SketchTests
    {
        class Host : ISketchToolHost
        {
            public Sketch Sketch { get; } = new Sketch();
            public CommandManager CommandManager { get; } = new CommandManager();
            /// <summary>
            /// Red is the drawing colour. The undo test later expects the arrow's pixels in exactly
            /// this colour.
            /// </summary>
            public SketchEnviroments Enviroments { get; } = new SketchEnviroments { Color = 0xFFFF0000, ShapeSize = ShapeSize.Medium };
            public void Refresh() { }
        }

        // The text typed into the edit tool's dialog.
        class TypedTextTool : EditTextTool
        {
            public TypedTextTool(ToolManager toolManager) : base(toolManager) { }
            /// <summary>
            /// Stands in for the dialog by setting "Hello" and finishing at once, as if the user
            /// had typed and confirmed it.
            /// </summary>
            protected override void ShowEditText(string oldValue)
            {
                SetInputValue("Hello");
                Finish();
            }
        }

        /// <summary>
        /// The rectangle's bounds are truncated to ints. Any pixel that is not pure white counts as
        /// ink.
        /// </summary>
        static int InkIn(SKImage image, Rect rect)
        {
            using var bitmap = SKBitmap.FromImage(image);
            int ink = 0;
            for (int x = (int)rect.Left; x < (int)rect.Right; x++)
                for (int y = (int)rect.Top; y < (int)rect.Bottom; y++)
                    if (bitmap.GetPixel(x, y) != SKColors.White) ink++;
            return ink;
        }

        [Fact]
        public void AHiddenShapeIsNotHit()
        {
            var sketch = new Sketch();
            // The rectangle is filled, so a point inside it hits.
            var rect = new Rectangle(new Rect(0, 0, 100, 100)) { PaintStyle = PaintStyle.Fill };
            sketch.AddShape(rect);
            Assert.Same(rect, sketch.HitTest(new Vector2(50, 50)));
            rect.IsHidden = true;
            Assert.Null(sketch.HitTest(new Vector2(50, 50)));
        }

        [Fact]
        public void ArrowAndTextRenderAndUndoRemovesTheText()
        {
            // The measurer is static and is set before any Text is created.
            Text.Measurer = new SkiaTextMeasurer();
            var host = new Host();
            var tools = new ToolManager(typeof(AddSingleArrowTool)) { Host = host };
            // A pan from (50, 150) to (350, 150) draws a horizontal arrow across the image.
            tools.TouchBegin(new Vector2(50, 150));
            tools.CurrentTool.Pan(new Vector2(50, 150), GestureRecognizerState.Began);
            tools.CurrentTool.Pan(new Vector2(350, 150), GestureRecognizerState.Changed);
            tools.CurrentTool.Pan(new Vector2(350, 150), GestureRecognizerState.Ended);

            // Static, so every later AddTextTool uses the scripted dialog.
            AddTextTool.EditTextTool = typeof(TypedTextTool);
            tools.Select(typeof(AddTextTool));
            tools.TouchBegin(new Vector2(100, 50));
            tools.CurrentTool.Tap(new Vector2(100, 50));
            var text = host.Sketch.Shapes.OfType<Text>().Single();

            using var surface = SKSurface.Create(new SKImageInfo(400, 300));
            surface.Canvas.Clear(SKColors.White);
            using var photo = surface.Snapshot();
            var size = new SKSize(400, 300);
            // The frame is captured before the undo, which removes the text shape.
            var textFrame = text.Frame;
            using (var both = host.Sketch.RenderImage(photo, size))
                Assert.True(InkIn(both, textFrame) > 0);

            host.CommandManager.Undo();
            using var after = host.Sketch.RenderImage(photo, size);
            // Ink at 0 means nothing is drawn where the text was.
            Assert.Equal(0, InkIn(after, textFrame));
            using (var bitmap = SKBitmap.FromImage(after))
                Assert.Equal(new SKColor(0xFFFF0000), bitmap.GetPixel(200, 150));
            // The undone text can still be redone.
            Assert.True(host.CommandManager.CanRedo);
        }
    }
}
