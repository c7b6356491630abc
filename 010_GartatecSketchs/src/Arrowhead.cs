/*
 * Builds the triangular tip of an arrow line. A caller-supplied function picks the tip point on
 * the parent arrow, and the far endpoint gives the direction. The style sets the spread angle and
 * the parent's stroke width sets the size. Frame, Bounds, Contains and HitTest all work from the
 * three corners that GetPath builds, and setting Transform or IsHidden throws.
 */
using Newtonsoft.Json;
using Gartatec.Geometries;
using System;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs
{
	public struct Arrowhead : IShape
	{
		public string ShapeType => "Arrowhead";

		public IShape Parent { get; set; }

		public bool IsHidden { get => false; set { throw new InvalidOperationException(); } }

		public Func<ILine, Vector2> LocationProvider { get; private set; }

		public ArrowStyle Style => Arrow.ArrowStyle;

		public Vector2 Location => LocationProvider.Invoke(Arrow);

		/// <summary>
		/// Points from the far end toward the tip. When the tip equals P1 it subtracts P2;
		/// otherwise it subtracts P1.
		/// </summary>
		public Vector2 Direction => Location - (Arrow.P1 == Location ? Arrow.P2 : Arrow.P1);

		public float Radian
		{
			get
			{
				float radian;
				// Each wing is turned by this angle: π/6 for the 60 styles and any unlisted style,
				// π/4 for the 45 styles and π/3 for the 30 styles.
				switch(this.Style)
				{
				case ArrowStyle.Triangle60ToBar:
				case ArrowStyle.Barb60ToBar:
				default:
					radian = (float)Math.PI / 6;
					break;
				case ArrowStyle.Triangle45ToBar:
				case ArrowStyle.Barb45ToBar:
					radian = (float)Math.PI / 4;
					break;
				case ArrowStyle.Triangle30ToBar:
				case ArrowStyle.Barb30ToBar:
					radian = (float)Math.PI / 3;
					break;
				}

				return radian;
			}
		}

		public float ArrowLength
		{
			get
			{
				var stroke = Parent as IStroke;
				// Scales with the parent's stroke: a width of 2 gives 8, and a parent that is not
				// IStroke gets a fixed 16.
				if(stroke != null) return stroke.StrokeWidth * 4;
	
				return 16;
			}
		}

		/// <summary>
		/// Spread across the two back corners: with length 8 and π/6 this is 2 × 8 × sin(π/6) = 8.
		/// </summary>
		public float ArrowHeight => (float)(ArrowLength * Math.Sin(Radian)) * 2;

		public IArrow Arrow => Parent as IArrow;


		public Vector2 Center => throw new NotSupportedException();

		public Rect Frame => Rect.FromPoints(GetPath());

		public Rect Bounds => Rect.FromPoints(GetPath());

		public Matrix3x2 Transform { get => Matrix3x2.Identity; set { throw new InvalidOperationException(); } }
		public object Info { get; set; }

		public Arrowhead(IArrow arrow, Func<ILine, Vector2> locationProvider)
		{
			Parent = arrow;
			LocationProvider = locationProvider;
			Info = null;
		}

		public bool Contains(Vector2 point)
		{
			return Geometries.Triangle.Contains(GetPath(), point);
		}

		public Vector2[] GetPath()
		{
			var direction = Direction.Normalize() * ArrowLength;
			var lead = Location;
			// Both wings step back from the tip, one turned by -Radian and one by +Radian, so the
			// tip is the middle of the returned array.
			var left = lead - direction.Rotate(-Radian);
			var right = lead - direction.Rotate(Radian);
			
			return new[] { left, lead, right };
		}

		public IShape HitTest(Vector2 point, Func<IShape, bool> predicate = null)
		{
			return Contains(point) ? this : null as IShape;
		}
	}
}
