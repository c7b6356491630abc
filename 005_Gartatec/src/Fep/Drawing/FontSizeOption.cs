/*
 * Named text sizes backed by the values 8 to 24 in steps of 4.
 */
namespace Gartatec.Fep.Drawing
{
	/// <summary>
	/// 文字大小尺寸
	/// </summary>
	public enum FontSizeOption
	{
		VerySmall = 8,
		Small = 12,
		Medium = 16,
		Large = 20,
		VeryLarge = 24
	}
}
