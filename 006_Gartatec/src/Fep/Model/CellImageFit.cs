/*
 * How an image is sized in a cell: fit, fill or stretch.
 */
namespace Gartatec.Fep.Model {

   public enum CellImageFit {
      Fit = 0,
      Fill = 1,
      Stretch = 2
   }
}
