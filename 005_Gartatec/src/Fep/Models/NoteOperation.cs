/*
 * Deletes a note shape through ShapeHelper.Delete, then logs a diagram-object delete event for
 * notes to analytics.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.Model;
using Gartatec.Utilities;

namespace Gartatec.Fep.Models
{
    class NoteOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            ShapeHelper.Delete(shape as INote);
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, FirebaseContent.Note, FirebaseMethod.Delete);
        }
    }
}
