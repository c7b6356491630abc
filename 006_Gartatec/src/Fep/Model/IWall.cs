using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Log;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model wall.
	/// </summary>
	public interface IWall : IPhotoShape, IAreaShape, IFoldable, IDelayUpdate, IAnnotationArea, ITrackableShape
	{
		/// <summary>
		/// IPrism.MaxWallHeight reports the largest of these heights among a prism's walls.
		/// </summary>
		double Height { get; set; }

		/// <summary>
		/// Gets floor line as which the parent of wall
		/// </summary>
		IFloorLine FloorLine { get; }

		/// <summary>
		/// The doors and windows set in this wall.
		/// </summary>
		IEnumerable<IWallUnit> Units { get; }

		/// <summary>
		/// Get shadow region of this wall, the space in this region can't contain regions at two sides of this wall's floor line
		/// </summary>
		/// <returns></returns>
		Region2dObj GetWallRegion();

		/// <summary>
		/// Gets the polygon, whose edges are composed of midlines for layers, which can be envelope of wall, including regions of all split layers.
		/// </summary>
		/// <returns>a <code>Poly2dInfo</code> object, which doesn't say whether the polygon is simple or complex or else, doesn't indicate the direction of each border line belong to the polygon.</returns>
		Poly2dInfo GetWallLayerSrcRegion(bool cutEles = true);

		/// <summary>
		/// Gets or sets whether hole positions are changed or not, if it is <code>true</code>, the <code>SideUpdater</code> will update geometry of holes.
		/// </summary>
		bool NeedUpdateHole { get; set; }

		/// <summary>
		/// Root of a tree of IWallLayerTreeNode. Every node names its ParentLine, an
		/// IWallLayerLine, plus a LeftChild and a RightChild.
		/// </summary>
		IWallLayerTreeNode LayerTreeRoot { get; set; }
		IEnumerable<IWallLayerLine> LayerLines { get; }
		IEnumerable<IWallLayer> WallLayers { get; }
		IWallLayer WallBaseLayer { get; }
		/// <summary>
		/// Returns a bool, so a height that was not applied can be detected.
		/// </summary>
		bool SetWallBaseLayerHeight(double height);
		bool UpdateWallBaseLayerHeight();
		void UpdateWallLayerByLayerTreeRoot();
		bool CopyWallContents(IModel model, IPrism thisPrism, IWall src, bool setHeight = true);
		void MirrorContentsByCenterX();
	}
}
