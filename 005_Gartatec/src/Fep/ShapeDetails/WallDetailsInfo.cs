/*
 * Holds one wall's editable values for the wall details screen, copied at construction from the
 * wall's floor line thickness, line length, missing-wall flag and the wall height. IsKeepAngle and
 * IsLeft start true and IsPad starts false.
 */
using Android.Runtime;

using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Dimensions;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.Fep.Dialogs;
using Gartatec.ValvoLio;
using Gartatec.Measurement;

namespace Gartatec.Fep.ShapeDetails
{
	public class WallDetailsInfo
	{
		public double WallThickness { get; set; }
		public double WallLength { get; set; }
		public double WallHeight { get; set; }
		public bool IsKeepAngle { get; set; } = true;
		public bool IsLeft { get; set; } = true;
		public bool MissingWall { get; set; }
		public bool IsPad { get; set; }

		/// <summary>
		/// Takes a snapshot; nothing in this class writes values back to the wall.
		/// </summary>
		public WallDetailsInfo(IWall wall)
		{
			WallThickness = wall.FloorLine.WallSection.Thickness;
			WallLength = wall.FloorLine.GeoLine.Length;
			WallHeight = wall.Height;
			MissingWall = wall.FloorLine.MissingWall;
		}
	}
}
