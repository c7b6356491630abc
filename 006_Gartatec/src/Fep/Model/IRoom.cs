using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model room.
	/// </summary>
	/// It has double wall sections and four elevations, etc..
	public interface IRoom : IPrism, ITopLevelShape
	{
		/// <summary>
		/// Gets ceiling of current room.
		/// </summary>
		ICeiling Ceiling { get; }

		/// <summary>
		/// Create a ceiling for <i>this</i>.
		/// </summary>
		void CreateCeiling();

		/// <summary>
		/// Remove ceiling of <i>this</i>.
		/// </summary>
		void RemoveCeiling();

		/// <summary>
		/// Update ceiling of <i>this</i>.
		/// </summary>
		/// <param name="delayed">whether update ceiling immediately or later.</param> 
		void UpdateCeiling(bool delayed);

		/// <summary>
		/// Get thickness of wall sections of <i>this</i>, it would turn default value if doesn't have one.
		/// </summary>
		Nullable<double> WallThickness { get; set; }

		/// <summary>
		/// Gets all wall sections of this room.
		/// </summary>
		IEnumerable<IWallSection> WallSections { get; }

		/// <summary>
		/// Update all wall sections of this room.
		/// </summary>
		void UpdateWallSection();

		/// <summary>
		/// Get region of wall sections frame of this room.
		/// </summary>
		Region2dObj WallSectionFrame { get; }

		/// <summary>
		/// Add wall unit into this room.
		/// </summary>
		/// <param name="wu">a wall unit</param>
		void AddWallUnit(IWallUnit wu);

		/// <summary>
		/// Remove wall unit from this room.
		/// </summary>
		/// <param name="wu">a wall unit</param>
		void RemoveWallUnit(IWallUnit wu);

		/// <summary>
		/// Gets list of wall units belong to this room directly.
		/// </summary>
		IList<IWallUnit> OwnWallUnits { get; }

		/// <summary>
		/// Gets list of wall units with the parent floor line on this room.
		/// </summary>
		IEnumerable<IWallUnit> DockWallUnits { get; }

		/// <summary>
		/// Gets list of four elevations on the surrounded walls of this room.
		/// </summary>
		IList<IElevation> WallElevations { get; }

		/// <summary>
		/// Gets list of elevations on the ceiling of this room.
		/// </summary>
		IList<IElevation> CeilingElevations { get; }
	}
}
