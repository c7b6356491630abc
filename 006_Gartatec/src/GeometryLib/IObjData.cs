using System;
using Gartatec.Log;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Object data interface
	/// </summary>
	public interface IObjData
	{
		/// <summary>
		/// Untyped slot, so callers cast Data back to the type they stored.
		/// </summary>
		object Data { get; set; }
	}
}
