namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Kind of striking used when getting materials.
	/// </summary>
	public enum Striking
	{
		StariStringer = 0,
		LineItem = 1,
		CountItem = 2,
		StairStep = 3,
		PlanRegionProduct = 4,
		PlanRegionEmpty = 5,
		WallFloorAnno = 6,
		ElevationMissingWall = 7,
		WallSection = 8,
		WallUnit = 9,
		/// <summary>
		/// MaxValue is 65535, ushort.MaxValue, far above the real kinds numbered 0 to 9.
		/// </summary>
		MaxValue = 65535,
	}
}
