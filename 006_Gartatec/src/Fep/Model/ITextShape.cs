using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of shape that has the label, like room and note.
	/// </summary>
	public interface ITextShape : IShape
	{
		/// <summary>
		/// Gets or sets label of current shape.
		/// </summary>
		string Label { get; set; }

		/// <summary>
		/// Gets whether the label is editable, true for editable, false for protected.
		/// </summary>
		bool IsLabelEditable { get; }
	}

}
