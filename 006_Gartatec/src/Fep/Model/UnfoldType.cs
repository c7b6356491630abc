using System;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Unfold type flags.
	/// </summary>
	[Flags]
	public enum UnfoldType
	{
		None = 0,
		RowColumn = 1,
		Expansion = 2,
		/// <summary>
		/// Both is 3, the bitwise OR of RowColumn 1 and Expansion 2.
		/// </summary>
		Both = 3,
	}
}
