using System;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of stair shape, including normal stair, TopRise stair, ShortRise stair, two-stage stair, AddTread stair, ShortTread stair, SecondTreadTooClose stair, and NoUpwardTurn stair.
	/// </summary>
	public interface IStairway : ITopLevelShape, IDelayUpdate, IPhotoShape, IFoldBase
	{
		/// <summary>
		/// Gets or sets wether there has a extra top rise or not.
		/// </summary>
		bool HasExtraTopRise { get; set; }

		/// <summary>
		/// Gets all units of this stair.
		/// </summary>
		IList<IStairUnit> Units { get; }

		/// <summary>
		/// Get the index of step in <code>Steps</code> of <code>StairUnit</code> of this stairway.
		/// </summary>
		/// <returns>the index of step, otherwise return -1.</returns>
		int GetStepIndex(IStairStep step);

		/// <summary>
		/// Gets the left stringer of stairway.
		/// </summary>
		IStairStringer LeftStringer { get; }

		/// <summary>
		/// Gets or sets the length of left stringer step.
		/// </summary>
		Nullable<Double> LeftStringerLength { get; set; }

		/// <summary>
		/// Gets the right stringer of stairway.
		/// </summary>
		IStairStringer RightStringer { get; }

		/// <summary>
		/// Gets or sets the length of right stringer step.
		/// </summary>
		Nullable<Double> RightStringerLength { get; set; }
	}
}
