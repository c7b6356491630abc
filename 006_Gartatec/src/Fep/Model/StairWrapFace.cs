namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Face of a stair part to be wrapped.
	/// </summary>
	public enum StairWrapFace
	{
		/// <summary>
		/// Top is the zero value, so an unassigned StairWrapFace reads as Top.
		/// </summary>
		Top = 0,
		Front = 1,
		Back = 2,
		Bottom = 3,
	}
}
