/*
 * A Scribble that only changes ShapeType and adds static constants; its points, bounds and hit
 * testing are inherited.
 */
namespace Gartatec.Sketchs
{
	public class Highlighter : Scribble
	{
		public static readonly uint UintAlpha = unchecked((uint)0x7FFFFFFF);
		public static readonly byte Alpha = 0x7F;

		public static readonly float LineWidthFactor = 3;

		public override string ShapeType => "Highlighter";

		public Highlighter()
		{
		}

		public Highlighter(System.Numerics.Vector2[] points) : base(points)
		{
		}
	}
}
