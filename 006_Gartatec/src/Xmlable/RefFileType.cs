/*
 * Declares the categories a referenced file can be tagged with.
 */
namespace Gartatec.Xmlable
{
	public enum RefFileType
	{
		General,
		Image,
		CAD,
		HTML,
		EXCEL
	}
}
