/*
 * Event data carrying a view, a shape and the edit action requested on it.
 */
using System;
using Android.Views;

namespace Gartatec.Sketchs.Adapters
{
    public class EditToolEventArgs : EventArgs
    {
        public View View { get; set; }
        public IShape Shape { get; set; }
        public EditShapeAction EditShapeAction { get; set; }
    }
}
