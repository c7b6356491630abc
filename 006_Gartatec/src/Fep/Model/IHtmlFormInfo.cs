/*
 * Declares an XML-serializable reference to a form by type and id.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.Xmlable;

   public interface IHtmlFormInfo : IXmlable {
      HtmlFormType FormType { get; set; }
      string FormId { get; set; }
   }
}
