/*
 * Plain holder for the wall length editor's length, keep-angle flag and direction.
 */
namespace Gartatec.Fep.ShapeDetails
{
	public class WallLengthDetailsInfo
	{
		public double WallLength { get; set; }
		public bool IsKeepAngle { get; set; }
		public bool IsLeft { get; set; }
	}
}
