/*
 * Wraps one photo together with the shape that owns it and that shape's type, both captured at
 * construction. GetListFromModel builds these items from a model's shape/photo pairs.
 */
using System.Collections.Generic;
using System.Linq;

using Gartatec.Fep.Model;
using Gartatec.ValvoLio.Shapes;

namespace Gartatec.Fep.App
{
	public class DiagramPhotoItem
	{
		public IPhotoData Photo { get; set; }
		public ShapeType ParentShapeType { get; set; }
		public IPhotoShape PhotoShape { get; set; }

		public DiagramPhotoItem()
		{ }

		public DiagramPhotoItem(IPhotoShape shape, IPhotoData photo)
		{
			Photo = photo;
			ParentShapeType = shape.ShapeType;
			PhotoShape = shape;
		}

		/// <summary>
		/// In each pair, Key is the photo and Value is the shape.
		/// </summary>
		public static List<DiagramPhotoItem> GetListFromModel(IModel model)
		{
			return model.GetShapePhotos()
				.Select(pair => new DiagramPhotoItem(pair.Value, pair.Key))
				.ToList();
		}
	}
}
