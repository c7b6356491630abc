/*
 * Declares a postal address with editable parts, copying from another address, a formatted text
 * form, change notification and XML serialization.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.Xmlable;
   using System.ComponentModel;

   public interface IAddressInfo:IXmlable, INotifyPropertyChanged {
      string Street { get; set; }
      string City { get; set; }
      string State { get; set; }
      string ZipCode { get; set; }
      string Country { get; set; }

      void CopyFrom(IAddressInfo rhs);
      string FormatedString { get; }
   }
}
