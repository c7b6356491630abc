using System.Collections.Generic;
using System.ComponentModel;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model phase, which can be as design managing and so on.
	/// </summary>
	/// <example>
	/// int RooomCount = model.Phases[i].TopLevelShapes.count
	/// IModel model = model.Phases[i].Model
	/// </example>
	public interface IPhase : IXmlable, INotifyPropertyChanged
	{
		/// <summary>
		/// Gets or sets phase name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets phase color.
		/// </summary>
		uint Color { get; set; }

		/// <summary>
		/// Gets model which contains this phase.
		/// </summary>
		IModel Model { get; }

		/// <summary>
		/// Gets list of top-level shapes in this phase.
		/// </summary>
		IList<ITopLevelShape> TopLevelShapes { get; }
	}

}
