/*
 * Adds a typed data context and a settable change callback.
 */
using System;

namespace Gartatec.Droid.DetailItems
{
	public interface IDetailItemHost<TDataContextType> : IBaseDetailItemHost
	{
		TDataContextType DataContext { get; }
		Action<TDataContextType> ValueChanged { get; set; }
	}
}
