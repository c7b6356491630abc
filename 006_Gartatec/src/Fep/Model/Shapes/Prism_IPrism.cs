/*
 * Reads and writes wall heights across the floor lines and keeps the wall lists in step with the
 * floor. OnFloorUpdated fixes the order after a floor change: remove zero-length lines, update
 * elevations, rebuild walls from the cleaned lines, then move the label.
 */
using System;
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism : IPrism
	{
		#region IPrism

		public IFloor Floor
		{
			get { return _floor; }
		}

		/// <summary>
		/// Floor lines flagged MissingWall are ignored. The result is 0 when no wall is counted,
		/// and it never drops below 0.
		/// </summary>
		public double MaxWallHeight
		{
			get
			{
				double maxHeight = 0;
				foreach (IFloorLine fl in _floor.FloorLines)
				{
					if (fl.MissingWall)
						continue;
					maxHeight = Math.Max(maxHeight, fl.Wall.Height);
				}
				return maxHeight;
			}
		}

		/// <summary>
		/// Gives the common height, or null when the heights differ or no wall is counted. Example:
		/// 3 and 3 give 3, while 3 and 4 give null. The setter ignores null and writes to every
		/// non-missing wall.
		/// </summary>
		public double? WallHeight
		{
			get
			{
				double? height = null;
				foreach (IFloorLine fl in _floor.FloorLines)
				{
					if (fl.MissingWall)
						continue;
					if (height == null)
						height = fl.Wall.Height;
					else if(!Shape.AreEqual(height.Value, fl.Wall.Height))
						return null;
				}
				return height;
			}
			set
			{
				if (value == null) return;
				foreach (IFloorLine fl in _floor.FloorLines)
				{
					if (fl.MissingWall)
						continue;
					fl.Wall.Height = value.Value;
				}
			}
		}

		public IEnumerable<IWall> Walls
		{
			get { return _walls; }
		}
		#endregion IPrism

		#region Implement

		/// <summary>
		/// Sorts the floor lines' walls into the two lists, then updates each present wall.
		/// updateHoles can only raise NeedUpdateHole and never clears a flag already set.
		/// </summary>
		public virtual void UpdateWall(bool delayed, bool updateHoles)
		{
			List<IWall> u = new List<IWall>();
			List<IWall> m = new List<IWall>();
			foreach (IFloorLine fl in _floor.FloorLines)
			{
				if (fl.MissingWall)
					m.Add(fl.Wall);
				else
					u.Add(fl.Wall);
			}

			_walls.Update(u);
			_missingWalls.Update(m);

			foreach (var wall in u)
			{
				wall.NeedUpdateHole = wall.NeedUpdateHole || updateHoles;
				((IDelayUpdate)wall).Update(delayed);
			}
		}

		public virtual void OnFloorUpdated(bool delayedUpdate)
		{
			Floor.Remove0LengthLines();

			ElevationUpdater eu = Shape.Factory.CreateElevationUpdater(this.Floor, this.FloorElevations, delayedUpdate);
			eu.Update();

			UpdateWall(delayedUpdate, false);

			UpdateLabelPos();
		}

		/// <summary>
		/// Empty hook that subclasses can override.
		/// </summary>
		public virtual void OnWallUpdated(IWall wall, bool delayedUpdate) { }

		#endregion Implement
	}
}
