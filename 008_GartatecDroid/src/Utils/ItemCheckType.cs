/*
 * Selection mode for items: none, one, or several.
 */
namespace Gartatec.Droid.Utils
{
	public enum ItemCheckType
	{
		None,
		Single,
		Multi
	}
}
