/*
 * Declares a person's contact details, including phone numbers, a memo and an address object, with
 * copying, a formatted text form, change notification and XML serialization.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.Xmlable;
   using System.ComponentModel;

   public interface IContactInfo : IXmlable, INotifyPropertyChanged {
      string Name { get; set; }

      string Email { get; set; }
      string Phone { get; set; }
      string Mobile { get; set; }
      string Fax { get; set; }

      string Memo { get; set; }

      IAddressInfo Address { get; }

      void CopyFrom(IContactInfo rhs);
      string FormatedString { get; }
   }
}
