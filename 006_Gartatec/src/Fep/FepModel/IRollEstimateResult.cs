/*
 * Declares what a roll estimate result exposes: the roll product and sizes, the list of rolls and
 * their layout cuts, grouping counts and used linear length. It also declares actions to append
 * rolls, find indexes, consolidate rolls and report layout changes.
 */
namespace Gartatec.Fep.FepModel {
   using Gartatec.Fep.Model;
   using Gartatec.Production;
   using Gartatec.Xmlable;
   using System.Collections.Generic;
   using System.ComponentModel;

   public interface IRollEstimateResult : IEstimateResult, IXmlable, INotifyPropertyChanged {
      IRollProduct RollProduct { get; }
      double DefaultRollLength { get; }
      double RollHeight { get; }

      ILayoutCut GenerateLayoutCut(ICut cut);
      RollEstDirection EstDirection { get; set; }
      LayoutSetting LayoutOptions { get; }
      bool LayoutCutsChanged { get; set; }
      IList<IRoll> Rolls { get; }
      int CutGroupCount { get; }
      bool HasCutGroup { get; }

      IRoll AppendEmptyRoll();
      int GetRollIndex(IRoll roll);
      int GetRollCutIndex(IRollCut rollCut);
      ILayoutCut GetLayoutCut(ICut cut);
      /// <summary>
      /// Results go into the list the caller passes in, and the signature does not say whether that
      /// list is cleared first.
      /// </summary>
      void GetLayoutCuts(IShape cutParent, IList<ILayoutCut> lcs);
      void ConsolidateRolls();
      double UsedLinearLength { get; }
      double BoxedUsedLinearLength { get; }

      string UsedLinearLengthString { get; }
      void UpdateCutLabelInfo();
      void ReEstimateAddonProducts();

      /// <summary>
      /// Both arguments are optional. A bare call means no forced usage update and regrouping on.
      /// </summary>
      void NotifyLayoutChanged(bool forceUpdateAssignmentUsage = false, bool reGrouping = true);
   }
}
