/*
 * Removes a stairway from its parent layer's stairs through ShapeHelper.Commit, then logs a
 * diagram-object delete event for stairs to analytics.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System.Collections.Generic;

namespace Gartatec.Fep.Models
{
    class StairwayOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            var stairway = shape as IStairway;
            var layer = Shape.GetParentShape<ILayer>(shape);
            ShapeHelper.Commit(layer, stairway, (l, s) => l.Stairs.Remove(s));
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, FirebaseContent.Stair, FirebaseMethod.Delete);
        }
    }
}
