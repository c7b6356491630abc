/*
 * A freehand stroke stored as an array of points, with its bounds taken from those points.
 */
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;

namespace Gartatec.Sketchs
{
	public class Scribble : Shape, IStroke
	{
		public override string ShapeType => "Scribble";

		[JsonProperty]
		public Vector2[] Points { get; private set; }

		public uint StrokeColor { get; set; }

		public float StrokeWidth { get; set; } = 2f;

		public Scribble()
		{
		}
		
		public Scribble(Vector2[] points)
		{
			Points = points;
		}

		protected override Rect DoGetBounds()
		{
			return Rect.FromPoints(Points);
		}

		protected override bool DoContains(Vector2 point)
		{
			// const
			float tolerence = 16;

			// Squared distances are compared with 16² to avoid square roots. Only the stored
			// points count, so a spot midway between two samples 100 apart is 50 from each and
			// misses.
			return Points.Any(p => p.DistanceSquared(point) <= tolerence * tolerence);
		}
	}
}
