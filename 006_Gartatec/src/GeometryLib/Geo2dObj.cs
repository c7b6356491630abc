namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Geo2dObj as the base class, which means the geo2d object<br/>
	/// 
	/// </summary>
	public abstract class Geo2dObj : IObjData
	{
		#region Distance
		/// <summary>
		/// Squared distance, so compare it with squared lengths such as GEO_LEN_TOLERANCE_SQR.
		/// </summary>
		public abstract double DistanceSqr(Point2d pt);
		public abstract double DistanceSqr(ref Point2d pt);
		#endregion

		#region BoundingRect
		public abstract Rect2d BoundingRect { get; }

		public abstract void ExpandRectToInclude(ref Rect2d rect);
		#endregion

		#region Transform
		/// <summary>
		/// Transform<br/>
		/// Rotate<br/>
		/// RotateAt<br/>
		/// Offset<br/>
		/// </summary>	
		public abstract void Transform(Matrix2d matrix);
		public abstract void Rotate(Angle angle);
		public abstract void RotateAt(Point2d center, Angle angle);
		public abstract void Offset(Vector2d v);
		#endregion

		#region Project
		/// <summary>
		/// get the Interval of the Geo2dObj projected on an Angle.
		/// The Angle has its origin at (0,0)
		/// </summary>
		public abstract Interval Project(Angle angle);
		/// <summary>
		/// The Interval holds the projections of the object onto the angle, measured from pt
		/// instead of the origin.
		/// </summary>
		public abstract Interval Project(Point2d pt, Angle angle);
		#endregion

		#region Reflect
		public abstract void Reflect(Point2d pt, Angle angle);
		public abstract void Reflect(Point2d pt);
		#endregion

		/// <summary>
		/// Free slot for caller data. ObjDataStore saves it and writes it back around temporary
		/// reuse.
		/// </summary>
		object _data;
		public object Data
		{
			get { return _data; }
			set { _data = value; }
		}
	}//Geo2dObj
}
