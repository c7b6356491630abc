/*
 * Bit flags for roll margins; BothMargin (3) equals LengthMargin | WidthMargin.
 */
namespace Gartatec.Fep.FepModel {
   using System;

   [Flags]
   public enum RollEstMargin {
      None = 0,
      LengthMargin = 1,
      WidthMargin = 2,
      BothMargin = 3
   }
}
