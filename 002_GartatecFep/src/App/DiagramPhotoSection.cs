/*
 * Holds the rows of one grouped photo section and of a room within it, and computes how many list
 * rows each takes up under a given sort.
 */
using System.Collections.Generic;
using System.Linq;

using Gartatec.Fep.Model;

namespace Gartatec.Fep.App
{
	public class DiagramPhotoSection
	{
		public bool IsFold { get; set; }
		public IShape Shape { get; set; }

		public List<DiagramPhotoItem> Photos { get; set; }
		public List<DiagramPhotoRoom> Rooms { get; set; }

		/// <summary>
		/// A header counts as one row, and a folded section shows only its header. Model sections
		/// have no rooms, so under Room sort they count as they do under Tab. Unknown sort types
		/// count zero.
		/// </summary>
		public int GetCountBySortType(DigramPhotoSortType type)
		{
			if (type == DigramPhotoSortType.Room && Shape is IModel)
			{
				if (IsFold)
				{
					return 1;
				}
				else
				{
					return 1 + Photos.Count;
				}
			}

			switch (type)
			{
				case DigramPhotoSortType.None:
					return Photos.Count;
				case DigramPhotoSortType.Tab:
					return IsFold ? 1 : 1 + Photos.Count;
				case DigramPhotoSortType.Room:
					return IsFold ? 1 : 1 + Rooms.Sum(r => r.Count);
				default:
					return 0;
			}
		}
	}

	public class DiagramPhotoRoom
	{
		public IPhotoShape Shape { get; set; }
		public List<DiagramPhotoItem> Photos { get; set; }

		public DiagramPhotoRoom(IPhotoShape shape)
		{
			Shape = shape;
			Photos = shape.Photos.Select(p => new DiagramPhotoItem(shape, p)).ToList();
		}

		/// <summary>
		/// One header row plus one row per photo.
		/// </summary>
		public int Count { get { return 1 + Photos.Count; } }
	}
}
