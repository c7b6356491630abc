using System;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.Collections.Generic;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of prism shape, such as room and shelf.
	/// </summary>
	public interface IPrism : IPhotoShape, ILabelShape, ITextShape, IFoldBase, ITrackableShape
	{
		/// <summary>
		/// Get floor area of <i>this</i>.
		/// </summary>
		IFloor Floor { get; }

		/// <summary>
		/// Get the maximum height of walls.
		/// </summary>
		/// <returns></returns>
		double MaxWallHeight { get; }

		/// <summary>
		/// Get the height of walls. It would turn default value if doesn't have one.
		/// </summary>
		Nullable<double> WallHeight { get; set; }

		/// <summary>
		/// Get all walls of this prism, no matter whether the walls' parents are as same as this.
		/// </summary>
		/// <returns></returns>
		IEnumerable<IWall> Walls { get; }

		/// <summary>
		/// Update walls of this prism
		/// </summary>
		/// <param name="delayed">whether update walls immediately or later; if <code>delayed</code> is true, delay too.</param>
		/// <param name="updateHoles">whether update holes or not.</param>
		void UpdateWall(bool delayed, bool updateHoles = true);

		/// <summary>
		/// Add an elevation onto the floor of this prism.
		/// </summary>
		/// <param name="elevation">the elevation</param>
		/// <param name="checkDeck">whether check a elevation which is a deck or ceiling or not.</param>
		void AddElevation(IElevation elevation, bool checkDeck = true);

		/// <summary>
		/// remove an elevation from the floor of this prism.
		/// </summary>
		/// <param name="elevation">the elevation</param>
		void RemoveElevation(IElevation elevation);

		/// <summary>
		/// Get list of all elevations on the floor.
		/// </summary>
		IList<IElevation> FloorElevations { get; }
	}

}
