/*
 * Removes a wall unit from its parent room through ShapeHelper.Commit and logs the delete as a
 * door when the shape type is Door, otherwise as a window.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Models
{
    class OpeningOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            var wallUnit = shape as IWallUnit;
            var parentRoom = wallUnit.Parent as IRoom;

            ShapeHelper.Commit(parentRoom, wallUnit, (r, wu) => r.RemoveWallUnit(wu));
            var content = shape.ShapeType == ShapeType.Door ? FirebaseContent.Door : FirebaseContent.Window;
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.DeleteDiagramObject, content, FirebaseMethod.Delete);
        }
    }
}
