/*
 * Bit flags for shape permissions that combine with bitwise OR.
 */
using System;

namespace Gartatec.Fep.Modeling {
	[Flags]
	public enum ShapeAbility {
		None = 0,
		CanMove = 1,
		CanSelect = 2,
		CanAssignLinear = 4,
		CanAssignArea = 8,
		CanAssignCount = 16,
	}
}
