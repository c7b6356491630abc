/*
 * Door styles a plan can show, from common to pocket doors.
 */
namespace Gartatec.Fep.Model {

   public enum DoorStyle {
      Common = 0,
      NoLeaf = 1,
      French = 2,
      Sliding = 3,
      Folding = 4,
      DoubleFolding = 5,
      Pocket = 6
   }
}
