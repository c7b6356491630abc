/*
 * Removes a drawn image from its parent layer's images within a command scope opened on the
 * model's command manager, committing inside the scope, and then logs a diagram-object delete
 * event for draw images to analytics.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Revertible;
using System.Collections.Generic;

namespace Gartatec.Fep.Models
{
    class DrawImageOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            var drawImage = shape as IDrawImage;
            var layer = Shape.GetParentShape<ILayer>(shape);

            using (var scope = layer.Model.CommandMgr.Start("", false))
            {
                layer.DrawImages.Remove(drawImage);
                layer.Model.CommandMgr.Commit();
            }

            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, FirebaseContent.DrawImage, FirebaseMethod.Delete);
        }
    }
}
