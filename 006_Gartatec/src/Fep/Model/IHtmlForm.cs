/*
 * Declares a zip-serializable HTML form with a name, an HTML file and a list of support files.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.Xmlable;
   using System.Collections.Generic;

   public interface IHtmlForm : IXmlZipable {
      string Name { get; set; }
      string HtmlFormName { get; }
      string HtmlFile { get; set; }

      IList<string> SupportFiles { get; }
   }
}
