/*
 * Whether an HTML form belongs to the project or to a shape.
 */
namespace Gartatec.Fep.Model {
   public enum HtmlFormType {
      ProjectForm = 0,

      ShapeForm = 1
   }
}
