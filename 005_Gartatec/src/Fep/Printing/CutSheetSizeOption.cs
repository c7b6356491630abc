namespace Gartatec.Fep.Printing
{
	/// <summary>
	/// 報表紙張大小選項
	/// </summary>
	public enum CutSheetSizeOption
	{
		/// <summary>
		/// 小
		/// </summary>
		[Scale(0.4f)]
		Small,

		/// <summary>
		/// 中
		/// </summary>
		[Scale(0.6f)]
		Medium,

		/// <summary>
		/// 大
		/// </summary>
		[Scale(0.8f)]
		Large,
	}
}
