namespace Gartatec.Fep.Model {

   /// <summary>
   /// Values are explicit, and Common (0) is the default style.
   /// </summary>
   public enum DoorStyle {
      Common = 0,
      NoLeaf = 1,
      French = 2,
      Sliding = 3,
      Folding = 4,
      DoubleFolding = 5,
      Pocket = 6,

      // Other names the templates and the door extender use for the same styles.
      Swing = Common,
      Slide = Sliding,
      Bifold = Folding,
      DblFolding = DoubleFolding
   }
}
