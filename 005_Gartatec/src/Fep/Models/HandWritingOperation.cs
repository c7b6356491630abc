/*
 * Deletes a handwriting shape through ShapeHelper.Delete, then logs a diagram-object delete event
 * for handwriting to Firebase analytics.
 */
using Gartatec.Fep.Model;
using Gartatec.Utilities;
using Gartatec.Droid.Firebase;

namespace Gartatec.Fep.Models
{
    class HandWritingOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            ShapeHelper.Delete(shape as IHandwriting);
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, FirebaseContent.HandWriting, FirebaseMethod.Delete);
        }
    }
}
