/*
 * Describes how a 3D door leaf opens: style, left or right hand, and in or out.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
   public enum M3dDoorLeafOpenStyle {
      Common,
      French
   }

   public enum M3dDoorLeafOpenHand {
      Left,
      Right
   }

   public enum M3dDoorLeafOpenIO {
      In,
      Out
   }
}
