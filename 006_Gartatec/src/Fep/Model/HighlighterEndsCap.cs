/*
 * End cap used for highlighter strokes: flat or round.
 */
namespace Gartatec.Fep.Model {

   public enum HighlighterEndsCap {
      Flat = 0,
      Round = 1
   }
}
