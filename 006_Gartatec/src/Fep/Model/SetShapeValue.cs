namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Callback that assigns a value to a shape.
	/// </summary>
	public delegate void SetShapeValue<T>(T value);
}
