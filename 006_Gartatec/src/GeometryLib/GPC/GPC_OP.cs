namespace Gartatec.GeometryLib.GPC
{
	/// <summary>
	/// The declaration order sets the values: DIFF 0, INT 1, XOR 2 and UNION 3.
	/// </summary>
	internal enum GPC_OP
	{
		GPC_DIFF,  /* Difference */
		GPC_INT,   /* Intersection */
		GPC_XOR,   /* Exclusive or */
		GPC_UNION, /* Union */
	};
}
