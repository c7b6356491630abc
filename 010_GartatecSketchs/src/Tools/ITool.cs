/*
 * Contract for an interactive sketch tool: it draws itself on a Skia canvas, receives tap, pan,
 * pinch, rotate and touch input as points with gesture stages where given, and is started with
 * arbitrary arguments, then finished.
 */
using Gartatec.Sketchs.Gestures;
using Gartatec.Sketchs.Tools;
using SkiaSharp;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public interface ITool
    {
        void Draw(SKCanvas canvas);
        void Tap(Vector2 point);
        void Pan(Vector2 point, GestureRecognizerState state);
        void Pinch(Vector2 point);
        void Rotate(Vector2 point, GestureRecognizerState state, float rotation);
        void DoubleTap(Vector2 point);
        void DoublePan(Vector2 point, GestureRecognizerState state);
        void TouchBegin(Vector2 point);
        void Start(params object[] args);
        void Finish();
    }
}
