/*
 * Bit flags for estimate result problems. Values 1, 2 and 4 fall inside the Errors mask of 255,
 * while the values from 256 up lie outside it.
 */
namespace Gartatec.Fep.FepModel {
   using System;

   [Flags]
      public enum ResultError : uint {
      None = 0,
      ErrorCut = 1,
      InvalidTilePattern = 2,
      SelfCovingConcave = 4,
      Errors = 255,
      SecondaryTileAddon = 256,
      PieceCalcTileInRandom = 512,
      WasteAddonTileCutInPattern = 1024,
      WasteAddonTileReplaced = 2048,
      PlankCutInPattern = 4096
   }
}
