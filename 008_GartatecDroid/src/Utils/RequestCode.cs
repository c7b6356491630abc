using System;

namespace Gartatec.Droid.Utils
{
	/// <summary>
	/// Use for activity result
	/// </summary>
	[Obsolete]
	public enum RequestCode
	{
		OpenAlbum = 600,
		ImportImage = 601,
		ImportPdf = 602,
		ReadContacts = 603,
		OpenCamera = 604,
		Tango = 605,
		/// <summary>
		/// Values are spaced apart and must stay unique, since results are matched by request code
		/// alone.
		/// </summary>
		RollEstimateOption = 1000,
		AddRoom = 1100,
		EnterDiagramInfo = 1200,
		SetScale = 1300,
		SelectLayer = 1400,
		Setting = 1500,
		EnterProjectInfo = 1600,
		Legend = 1700,
		ProductUpdate = 1800,

		// The names the phone and tablet editors read these results back by.
		ProjectSetting = Setting,
		ProjectInfo = EnterProjectInfo,
		LegendSelect = Legend,
		RESULT_ADD_IMAGE = ImportImage,
		RESULT_TANGO_DATA = Tango,
		RESULT_ROLL_ESTIMATE_OPTION = RollEstimateOption,
		RESULT_PRODUCT_UPDATE = ProductUpdate,
		RESULT_PROJECT_SETTING = Setting,
		RESULT_PROJECT_INFO = EnterProjectInfo,
		RESULT_LEGEND_SELECT = Legend
	}
}
