namespace Gartatec.GeometryLib.GPC
{
	/// <summary>
	/// The contours of a polygon, frames and holes, in the order they were added.
	/// </summary>
	internal interface Igpc_polygon : Igpc_list<Igpc_vertex_list>
	{
	}
}
