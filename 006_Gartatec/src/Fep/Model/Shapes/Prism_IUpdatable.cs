/*
 * Raises PropertyChanged for a prism. FromXml passes a null name, which by the standard convention
 * means every property may have changed.
 */
using System.ComponentModel;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism
	{
		#region IUpdatable Members

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion IUpdatable Members
	}
}
