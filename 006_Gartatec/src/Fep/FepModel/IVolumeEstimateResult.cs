/*
 * Declares an estimate result for a volume product that notifies property changes and serializes
 * to XML.
 */
namespace Gartatec.Fep.FepModel {

   using Gartatec.Production;
   using Gartatec.Xmlable;
   using System.ComponentModel;

   public interface IVolumeEstimateResult : IEstimateResult, INotifyPropertyChanged, IXmlable {
      IVolumeProduct VolumeProduct { get; }
   }
}
