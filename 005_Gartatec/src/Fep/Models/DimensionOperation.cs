/*
 * Deletes a dimensioning shape through ShapeHelper.Delete, then logs a diagram-object delete event
 * for dimension lines to Firebase analytics.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.Model;
using Gartatec.Utilities;

namespace Gartatec.Fep.Models
{
    class DimensionOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            ShapeHelper.Delete(shape as IDimensioning);
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, FirebaseContent.DimensionLine, FirebaseMethod.Delete);
        }
    }
}
