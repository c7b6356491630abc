/*
 * Kinds of handles for rooms, elevations, notes, dimensions, labels and divide lines.
 */
namespace Gartatec.Fep.Views
{
	public enum HandleType
	{
		RoomVertex,

		RoomMiddleVertex,

		RoomFloorLineDelete,

		RoomCircle,

		Label,

		ElevationVertex,
		ElevationMiddleVertex,

		NoteVertex,

		DimensionVertex,

		DivideLine
	}	
}
