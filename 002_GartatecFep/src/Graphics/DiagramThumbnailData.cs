/*
 * Key for one diagram thumbnail: a project id plus its revision.
 */
namespace Gartatec.Fep.Graphics
{ 
  public record DiagramThumbnailData
  {
    public string Id { get; set; }

    public int Revision { get; set; }
  }
}
