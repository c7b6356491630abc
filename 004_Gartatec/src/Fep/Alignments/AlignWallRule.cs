/*
 * Snaps a drag of a single floor line, floorLine1, so that it coincides with a parallel horizontal
 * or vertical floor line of another room on Layer, within AlignRule.NearLength. GetAlignFloorLine
 * does the search and reads Room and Layer, so these must be set before aligning. The search is
 * also shared with AlignRoomRule.
 */
using System;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Geometries;

namespace Gartatec.Fep.Alignments
{
	public class AlignWallRule : AlignRule
	{
		public IRoom Room { get; set; }
		public Point2d StartPoint { get; set; }
		public ILayer Layer { get; set; }

		public AlignWallRule() { }

		protected IFloorLine floorLine1;
		public IFloorLine FloorLine1 { get { return this.floorLine1; } set { this.floorLine1 = value; } }

		public IFloorLine AlignFloorLine1 { get { return this.alignFloorLine1; } }

		protected IFloorLine alignFloorLine1;

		/// <summary>
		/// Only the match is cleared; the chosen floorLine1 is kept, so the line being dragged
		/// survives a reset.
		/// </summary>
		public override void Reset()
		{
			this.alignFloorLine1 = null;
		}

		protected override Point2d DoAlign(Point2d point)
		{
			this.alignFloorLine1 = null;

			if (this.floorLine1 != null)
			{
				Vector2d offset = point - this.StartPoint;

				IFloorLine alignFloorLine = this.GetAlignFloorLine(this.floorLine1, offset);
				if (alignFloorLine != null)
				{
					this.alignFloorLine1 = alignFloorLine;
					// The returned point is anchored at the line's From point plus the corrected
					// offset, not at the raw drag point.
					LineHelper.CalculateOffset(this.floorLine1, this.alignFloorLine1, ref offset);

					return this.floorLine1.GeoLine.From + offset;
				}
			}

			return point;
		}

		/// <summary>
		/// Returns the first floor line of any other room that is parallel and within NearLength
		/// after the offset is applied, or null. For example, a horizontal line at Y=100 with
		/// offset J=3 moves to 103, and another room's horizontal line at Y=105 is 2 away. Only
		/// From coordinates are compared, so the lines need not overlap in extent.
		/// </summary>
		protected IFloorLine GetAlignFloorLine(IFloorLine floorLine, Vector2d offset)
		{
			Line2dObj line = floorLine.GeoLine;

			// Diagonal lines never snap.
			if (LineHelper.IsHorizontal(line) == false && LineHelper.IsVertical(line) == false)
				return null;

			foreach (IRoom otherRoom in this.Layer.Rooms)
			{
				// Lines of the room being moved are skipped so that it cannot align to itself.
				if (otherRoom != this.Room)
				{
					foreach (IFloorLine otherFloorLine in otherRoom.Floor.FloorLines)
					{
						if (LineHelper.IsHorizontal(line) && LineHelper.IsHorizontal(otherFloorLine.GeoLine))
						{
							if (Math.Abs((line.From.Y + offset.J) - otherFloorLine.GeoLine.From.Y) <= AlignRule.NearLength)
								return otherFloorLine;
						}

						if (LineHelper.IsVertical(line) && LineHelper.IsVertical(otherFloorLine.GeoLine))
						{
							if (Math.Abs((line.From.X + offset.I) - otherFloorLine.GeoLine.From.X) <= AlignRule.NearLength)
								return otherFloorLine;
						}
					}
				}
			}

			return null;
		}
	}
}
