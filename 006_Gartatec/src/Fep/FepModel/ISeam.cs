/*
 * Declares seams as nodes of a binary tree, where each ISeamTreeNode links to a parent seam and to
 * left and right children. An ISeam adds its type, flags, lines and plan region.
 */
namespace Gartatec.Fep.FepModel {
   using Gartatec.Fep.Model;
   using Gartatec.Xmlable;
   using System.Collections.Generic;

   public enum SeamType {
      LengthSeam,
      TSeam,
      BSeam
   }

   public interface ISeam : ISeamTreeNode {
      SeamType SeamType { get; }
      bool IsAutoSeam { get; set; }
      bool IsLengthRuleSeam { get; set; }
      string LengthRuleDyeLot { get; set; }
      IList<ISeamLine> Lines { get; }
      IPlanRegion PlanRegion { get; }
   }

   /// <summary>
   /// ParentSeam is typed as ISeam, so only a seam can be a parent.
   /// </summary>
   public interface ISeamTreeNode : IShape {
      ISeam ParentSeam { get; set; }
      ISeamTreeNode LeftChild { get; set; }
      ISeamTreeNode RightChild { get; set; }
   }
}
