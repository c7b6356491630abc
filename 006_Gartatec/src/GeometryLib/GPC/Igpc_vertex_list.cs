/*
 * Vertex list of a GPC contour, with a hole flag, a contributing flag and a bounding box.
 */
namespace Gartatec.GeometryLib.GPC
{
	internal interface Igpc_vertex_list : Igpc_list<gpc_vertex>
	{
		bool IsHole { get; }
		bool IsContributing { get; set; }
		gpc_bounding_box BoundingBox { get; }
	}
}
