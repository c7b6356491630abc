/*
 * Callback interface that shapes query for render materials and colors, and for the absolute
 * texture matrix.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Callback of getting materials.
	/// </summary>
	public interface IShapeGetMaterial
	{
		bool ShowCeiling { get; }
		ShapeMaterial GetMaterial(IShape shape, bool asImg = false);
		/// <summary>
		/// Overload that selects a material by icon symbol, color and Striking kind.
		/// </summary>
		ShapeMaterial GetMaterial(IShape shape, IconSymbol symbol, uint color, Striking striking);
		ShapeMaterial CreateColor(uint clr, Striking striking);
		Matrix2d AbsoluteTextCoordinateMatrix { get; }
		void SetSelected(object material, bool selected);
		void CleanUp();
	}
}
