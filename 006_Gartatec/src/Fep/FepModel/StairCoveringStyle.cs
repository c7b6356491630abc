namespace Gartatec.Fep.FepModel {
   /// <summary>
   /// Members are numbered implicitly, so Waterfall is 0 and the default. Reordering changes the
   /// integers.
   /// </summary>
   public enum StairCoveringStyle {
      Waterfall,
      TreadAndRise,
      TreadOnly,
      RiseOnly,
      Fullwrap,
      Custom,
      Precast,

      // The names the 3D view's colouring reads the styles by: one covering run over tread and
      // riser (its sources are the steps and their tread lines), risers with regions of their own,
      // and the solid precast step.
      NoSpacing = Waterfall,
      TreadWide = TreadAndRise,
      Solid = Precast
   }
}
