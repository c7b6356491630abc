/*
 * Whether printing adds an unfold legend, alone or with usage.
 */
namespace Gartatec.Fep.FepPrint {

   public enum UnfoldLegendOption {
      None = 0,
      LegendOnly = 1,
      LegendUsage = 2,
   }
}
