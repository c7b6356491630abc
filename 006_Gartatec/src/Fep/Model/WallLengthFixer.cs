/*
 * Finds walls whose stored geometry region is out of step with the region the wall computes from
 * itself, and rebuilds them. DetectFault collects such walls during a model traversal into a list.
 * FixImpl and Shapes reuse that list, so detection must come first.
 */
using System;
using System.Collections.Generic;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	public sealed class WallLengthFixer : ModelFixer
	{
		private WallLengthEnumObj _obj = new WallLengthEnumObj();

		public WallLengthFixer(IModel model)
			: base(model)
		{ }

		protected override bool DetectFault(ref string title, ref string desc)
		{
			title = ModelLocalization.GetLocalization("MF_WallLength", "Wall Length Error.");
			desc = ModelLocalization.GetLocalization("MF_WallLength_Desc", "Some walls need to be updated.");

			IModel model = Model;
			if (model == null)
				return false;

			model.Traverse(_obj);
			return (_obj.Walls.Count > 0);
		}

		protected override bool FixImpl()
		{
			if (_obj.Walls.Count == 0)
				return false;
			// Calls Update(false) on each wall and reports success only if no wall still fails the
			// check afterwards; an empty list yields false.
			bool ret = true;

			foreach (IWall wall in _obj.Walls)
			{
				wall.Update(false);
				if (WallLengthEnumObj.DetectWallLengthError(wall))
					ret = false;
			}
			return ret;
		}

		public override IEnumerable<IShape> Shapes
		{
			get { return _obj.Walls; }
		}

		private class WallLengthEnumObj : IShapeEnumerator
		{
			public List<IWall> Walls
			{
				get { return this._walls; }
			}
			public bool EnumrateShape(IShape shape)
			{
				IWall wall = shape as IWall;
				if (wall == null)
					return false;
				if (DetectWallLengthError(wall))
				{
					_walls.Add(wall);
					return false;
				}
				return false;
			}
			public static bool DetectWallLengthError(IWall wall)
			{
				// Compares only the bounding-rectangle widths of GetWallRegion and the stored
				// GeoRegion, with a tolerance argument of 1.0, so a difference in height or
				// position alone is not flagged.
				Region2dObj centerLineWidth = wall.GetWallRegion();

				return !GeoMath.AreGeoEqual(centerLineWidth.BoundingRect.Width, wall.GeoRegion.BoundingRect.Width, 1.0);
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

			private List<IWall> _walls = new List<IWall>();
		}
	}
}
