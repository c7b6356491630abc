/*
 * A read-only, indexed collection of points with a count.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools {
	public interface ITriangleHost {
		Point2d this[int index] { get; }
		int Count { get; }
	}
}
