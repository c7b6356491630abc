/*
 * Base class for sketch shapes. Contains and HitTest pass the point through InvertPoint before
 * calling the protected Do* methods, so overrides work in local coordinates. Bounds stays local,
 * and Frame is the box after Transform is applied.
 */
using System;
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;
using Gartatec.Geometries;

namespace Gartatec.Sketchs
{
	public abstract class Shape : IShape
	{
		public abstract string ShapeType { get; }

		protected abstract Rect DoGetBounds();

		[JsonIgnore]
		public IShape Parent { get; set; }

		[JsonIgnore]
		public bool IsHidden { get; set; }

		[JsonIgnore]
		public virtual Vector2 Center => Frame.Center;

		[JsonIgnore]
		public Rect Frame
		{
			get
			{
				// With a non-identity transform, the local bounds become the axis-aligned box of
				// the transformed corners.
				if(!Transform.IsIdentity)
				{
					return this.Transform.TransformRect(this.Bounds);
				}

				return Bounds;
			}
		}

		[JsonIgnore]
		public Rect Bounds => DoGetBounds();

		[JsonIgnore]
		public object Info { get; set; }

		protected Shape() : this(null) { }

		public virtual Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;
		protected Shape(IShape parent)
		{
			Parent = parent;
		}

		public bool Contains(Vector2 point)
		{
			return DoContains(this.InvertPoint(point));
		}

		protected virtual bool DoContains(Vector2 point)
		{
			return Bounds.Contains(point);
		}

		public IShape HitTest(Vector2 point, Func<IShape, bool> predicate = null)
		{
			return DoHitTest(this.InvertPoint(point), predicate);
		}

		protected virtual IShape DoHitTest(Vector2 point, Func<IShape, bool> predicate)
		{
			// A predicate that rejects this shape ends the hit. Otherwise the point-only overload
			// decides, and by default it uses DoContains.
			if(predicate != null && !predicate(this)) { return null; }

			return DoHitTest(point);
		}

		protected virtual IShape DoHitTest(Vector2 point)
		{
			return DoContains(point) ? this : null;
		}
	}
}
