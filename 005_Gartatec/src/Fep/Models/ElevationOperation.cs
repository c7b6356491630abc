/*
 * Removes an elevation from its parent prism through ShapeHelper.Commit, updating the elevation
 * deck right after removal, then logs the delete; an elevation whose parent is not a prism is left
 * alone and nothing is logged.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Models
{
    class ElevationOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            var elevation = shape as IElevation;

            var prism = elevation.Parent as IPrism;
            if (prism == null)
                return;

            ShapeHelper.Commit(prism, elevation,
                (r, e) =>
                {
                    r.RemoveElevation(e);
                    Shape.UpdateElevationDeck(e);
                });

            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, FirebaseContent.Elevation, FirebaseMethod.Delete);
        }
    }
}
