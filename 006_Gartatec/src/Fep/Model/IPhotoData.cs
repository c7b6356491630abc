using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of photo data.
	/// </summary>
	public interface IPhotoData : IXmlable
	{
		/// <summary>
		/// Gets or sets original relative/absolute path of the photo file.
		/// </summary>
		string FilePath { get; set; }

		/// <summary>
		/// Gets or sets description.
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Sets current shape path containing current photo data.
		/// </summary>
		string ShapePath { set; }
	}

}
