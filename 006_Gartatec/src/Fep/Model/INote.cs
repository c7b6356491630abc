using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Arrow border style.
	/// </summary>
	public enum NoteBorderStyle
	{
		/// <summary>
		/// No border.
		/// </summary>
		None = 0,
		/// <summary>
		/// Underline only.
		/// </summary>
		Underline = 1,
		/// <summary>
		/// Full border.
		/// </summary>
		FullBorder = 2,
	}

	/// <summary>
	/// A interface to describe the note of model.
	/// </summary>
	public interface INote : IArrowBorder, ISourceContext
	{
		/// <summary>
		/// Gets font of note.
		/// </summary>
		ModelFont NoteFont { get; }
	}
}
