using System.Collections.Generic;
using Gartatec.Log;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using Gartatec.GeometryLib.G3d;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Stair unit style.
	/// </summary>
	public enum StairUnitStyle
	{
		/// <summary>
		/// Normal style.
		/// </summary>
		Regular = 0,

		/// <summary>
		/// Modified normal style with landing at angle 90 degree.
		/// </summary>
		RightAngleLanding = 1,

		/// <summary>
		/// Modified normal style with straight landing at angle 180 degree.
		/// </summary>
		StraightLanding = 2,

		/// <summary>
		/// Modified normal style with turn at angle 90 degree.
		/// </summary>
		RightAngleTurn = 3,

		/// <summary>
		/// Modified curved style with landing at angle 90 degree.
		/// </summary>
		RightAngleLandingArc = 4, // landing with arc 90'

		/// <summary>
		/// Modified curved style with straight landing at angle 180 degree.
		/// </summary>
		StraightLandingArc = 5,   // landing with arc 180'

		/// <summary>
		/// Modified curved style with turn at angle 90 degree.
		/// </summary>
		RightAngleTurnArc = 6,    // turn with arc 90'

		/// <summary>
		/// A unit drawn freely, with no standard turn.
		/// </summary>
		Custom = 7,
	}

	/// <summary>
	/// stair unit interface.
	/// </summary>
	public interface IStairUnit : IStairPoly
	{
		/// <summary>
		/// UnitStyle is the only get-only value among these members, and the dimensions below can
		/// all be set.
		/// </summary>
		StairUnitStyle UnitStyle { get; }
		bool TurnsLeft { get; set; }
		int StepCount { get; set; }
		double TreadWidth { get; set; }
		double StairWidth { get; set; }
		double Nosing { get; set; }
		/// <summary>
		/// IStairway.GetStepIndex searches these lists and returns -1 for a step it does not find.
		/// </summary>
		IList<IStairStep> Steps { get; }
		double StepThickness { get; set; }
		double RiseHeight { get; set; }
	}
}
