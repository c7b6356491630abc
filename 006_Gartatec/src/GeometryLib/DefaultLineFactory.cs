namespace Gartatec.GeometryLib
{
	/// <summary>
	/// DefaultLineFactory is a singleton class that can create line and arc by default
	/// </summary>
	public sealed class DefaultLineFactory : ILineFactory
	{
		/// <summary>
		/// The private constructor leaves one instance, created during type initialization.
		/// </summary>
		private DefaultLineFactory()
		{ }

		static DefaultLineFactory _instance = new DefaultLineFactory();
		public static ILineFactory Instance
		{
			get { return _instance; }
		}

		public Line2dAbs CreateLine(Point2d from, Point2d to)
		{
			return new Line2d(from, to);
		}

		public Line2dAbs CreateLine(Point2d from, Vector2d vt)
		{
			return new Line2d(from, vt);
		}

		/// <summary>
		/// Copies only the endpoints into a new plain Line2d, whatever the concrete type of src.
		/// </summary>
		public Line2dAbs CreateLine(Line2dAbs src)
		{
			return new Line2d(src);
		}

		public Arc2dAbs CreateArc(Point2d from, Point2d to, Point2d onArc)
		{
			return new Arc2d(from, to, onArc);
		}

		public Arc2dAbs CreateArc(Arc2dAbs src)
		{
			return new Arc2d(src);
		}
	}//end class DefaultLineFactory
}
