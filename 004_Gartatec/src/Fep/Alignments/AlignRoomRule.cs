/*
 * Snaps a dragged room so that one of its horizontal or vertical floor lines, and possibly a
 * neighbouring one, lines up with floor lines of other rooms on the same layer. DoAlign walks the
 * room's floor lines in order, and the first one for which the inherited GetAlignFloorLine finds a
 * partner becomes the primary match. Its neighbour lines are then tried as a second match, so that
 * both axes can snap at once. Both matches adjust the drag offset, and the result is StartPoint
 * plus that offset.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Alignments
{
	public class AlignRoomRule : AlignWallRule
	{
		protected IFloorLine floorLine2;
		public IFloorLine AlignFloorLine2 { get { return this.alignFloorLine2; } }
		protected IFloorLine alignFloorLine2;
		public override void Reset()
		{
			base.Reset();
			this.floorLine2 = null;
			this.alignFloorLine2 = null;
		}

		protected override Point2d DoAlign(Point2d point)
		{
			// Clear both matches first so that AlignFloorLine1 and AlignFloorLine2 report only
			// this call's result, and so that a drag with no match leaves no lines from an earlier
			// call.
			this.floorLine1 = this.alignFloorLine1 = null;
			this.floorLine2 = this.alignFloorLine2 = null;

			// Alignment works on the displacement from StartPoint rather than on the point itself,
			// so every floor line is tested as if moved by the same amount.
			Vector2d offset = point - this.StartPoint;

			List<IFloorLine> floorLines = this.Room.Floor.FloorLines.ToList();
			for (int i = 0; i < floorLines.Count; i++)
			{
				IFloorLine alignFloorLine = this.GetAlignFloorLine(floorLines[i], offset);
				if (alignFloorLine != null)
				{
					this.floorLine1 = floorLines[i];
					this.alignFloorLine1 = alignFloorLine;
					// For the first line, the wrapped-around neighbour is the last line in the
					// list.
					if (i == 0)
					{
						IFloorLine floorLine0 = floorLines[floorLines.Count - 1];
						IFloorLine alignFloorLine0 = this.GetAlignFloorLine(floorLine0, offset);
						if (alignFloorLine0 != null)
						{
							this.floorLine2 = floorLine0;
							this.alignFloorLine2 = alignFloorLine0;
						}
					}
					// The next line is tried after the previous one, so when both match, the next
					// line ends up in floorLine2.
					if (i != floorLines.Count - 1)
					{
						IFloorLine floorLine0 = floorLines[i + 1];
						IFloorLine alignFloorLine0 = this.GetAlignFloorLine(floorLine0, offset);
						if (alignFloorLine0 != null)
						{
							this.floorLine2 = floorLine0;
							this.alignFloorLine2 = alignFloorLine0;
						}
					}
					// Both matches correct the same offset in turn; floorLine2 and alignFloorLine2
					// may still be null here when no neighbour matched.
					LineHelper.CalculateOffset(this.floorLine1, this.alignFloorLine1, ref offset);
					LineHelper.CalculateOffset(this.floorLine2, this.alignFloorLine2, ref offset);

					return this.StartPoint + offset;
				}
			}

			// No floor line of the room found a partner, so the point is returned unchanged.
			return point;
		}
	}
}
