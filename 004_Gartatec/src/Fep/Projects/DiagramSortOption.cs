/*
 * Diagram sort choices, each with a Description attribute holding display text.
 */
using System.ComponentModel;

namespace Gartatec.Fep.Projects {
	public enum DiagramSortOption {
		[Description("Alphabet")]
		Alphabet,
		[Description("Create Time")]
		CreateTime,
		[Description("Last Modified")]
		LastModified
	}
}
