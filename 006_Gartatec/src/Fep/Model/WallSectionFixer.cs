/*
 * Finds rooms that hold a wall section whose region does not fit its floor line, and rebuilds
 * those sections. DetectFault traverses the model and gathers such rooms in a list. FixImpl and
 * Shapes reuse that list, so detection must run first.
 */
using System;
using System.Collections.Generic;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	public sealed class WallSectionFixer : ModelFixer
	{
		private WallSectionEnumObj _obj = new WallSectionEnumObj();

		public WallSectionFixer(IModel model)
			: base(model)
		{ }

		protected override bool DetectFault(ref string title, ref string desc)
		{
			title = ModelLocalization.GetLocalization("MF_WallSection", "Wall Section Error.");
			desc = ModelLocalization.GetLocalization("MF_WallSection_Desc", "Some wall sections need to be updated.");

			IModel model = Model;
			if (model == null)
				return false;

			model.Traverse(_obj);
			return (_obj.Rooms.Count > 0);
		}

		protected override bool FixImpl()
		{
			if (_obj.Rooms.Count == 0)
				return false;
			// UpdateWallSection regenerates each room's sections, and the room is then checked
			// again. The result is false if any room still fails or if there were no rooms.
			bool ret = true;

			foreach (IRoom room in _obj.Rooms)
			{
				room.UpdateWallSection();
				if (WallSectionEnumObj.DetectSectionError(room))
					ret = false;
			}
			return ret;
		}

		public override IEnumerable<IShape> Shapes
		{
			get { return _obj.Rooms; }
		}

		private class WallSectionEnumObj : IShapeEnumerator
		{
			public List<IRoom> Rooms
			{
				get { return this._rooms; }
			}
			public bool EnumrateShape(IShape shape)
			{
				IRoom room = shape as IRoom;
				if (room == null)
					return false;
				if (DetectSectionError(room))
				{
					_rooms.Add(room);
					return false;
				}
				return false;
			}
			public static bool DetectSectionError(IRoom room)
			{
				// Sections without a floor line are skipped, and the first section that
				// Shape.IsPossibleWallsection rejects flags the room.
				foreach (IWallSection ws in room.WallSections)
				{
					if (ws.FloorLine == null)
						continue;
					if (!Shape.IsPossibleWallsection(ws.FloorLine, ws.GeoRegion))
						return true;
				}

				return false;
			}

			#region IShapeEnumerator Members
			public void OnEnter(IShape shape, Type type) { }
			public void OnLeave(IShape Shape, Type type) { }
			public bool Skip(IShape shape)
			{
				return false;
			}
			public bool SkipLines
			{
				get { return false; }
			}
			#endregion

			private List<IRoom> _rooms = new List<IRoom>();
		}
	}
}
