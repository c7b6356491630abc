namespace Gartatec.Droid.Utils
{
	/// <summary>
	/// Selection mode for list items: none, one at a time, or several.
	/// </summary>
	public enum ItemCheckType
	{
		None,
		Single,
		Multi,

		// The names some lists set the same modes by.
		Radio = Single,
		RadioButton = Single,
		Multiple = Multi
	}
}
