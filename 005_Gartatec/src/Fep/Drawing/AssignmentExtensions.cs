/*
 * Gives an assignment's drawing colour from its first product's display colour, or null when the
 * assignment is null, empty or has no first product.
 */
using Android.Graphics;

using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Drawing
{
	public static class AssignmentExtensions
	{
        #region extension methods
		public static Color? GetColor(this IAssignment assignment)
		{
			if (assignment == null || assignment.IsEmpty)
			{
				return null;
			}

			if (assignment.FirstProduct == null)
			{
				return null;
			}

			return assignment.FirstProduct.DisplayColor.ToColor();
		}
		#endregion
	}
}
