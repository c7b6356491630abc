namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of shape that has value <code>ContextShape</code>
	/// </summary>
	public interface ISourceContext
	{
		/// <summary>
		/// Gets or sets the context which the object points to.
		/// </summary>
		IShape ContextShape { get; set; }
	}

}
