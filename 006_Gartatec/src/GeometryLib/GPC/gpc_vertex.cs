/*
 * Plain mutable 2D vertex used by GPC, which the debugger shows as x,y.
 */
using System.Diagnostics;

namespace Gartatec.GeometryLib.GPC
{
	// Vertex
	[DebuggerDisplay("{x},{y}")]
	internal struct gpc_vertex
	{
		public double x;
		public double y;
	}
}
