namespace Gartatec.Fep.App
{
    /// <summary>
    /// Request codes the editor starts its screens with; RequestCode names the same values where
    /// the phone and tablet editors read the results back.
    /// </summary>
    public static class Requests
    {
        public const int MODIFY_IMAGE_REQUEST = 1;
        public const int TANGO_MEASUREMENT_REQUEST = 2;
        public const int PROJECT_SETTING_REQUEST = 3;
        public const int PROJECT_INFO_REQUEST = 4;
        public const int LEGEND_SELECT_REQUEST = 5;
        public const int LAYERS_REQUEST = 6;
        public const int ROLL_ESTIMATE_OPTION_REQUEST = 7;
        public const int PRODUCT_UPDATE_REQUEST = 8;
    }

    public enum RequestCode
    {
        ImportImage = Requests.MODIFY_IMAGE_REQUEST,
        Tango = Requests.TANGO_MEASUREMENT_REQUEST,
        ProjectSetting = Requests.PROJECT_SETTING_REQUEST,
        ProjectInfo = Requests.PROJECT_INFO_REQUEST,
        LegendSelect = Requests.LEGEND_SELECT_REQUEST,

        RESULT_ADD_IMAGE = Requests.MODIFY_IMAGE_REQUEST,
        RESULT_TANGO_DATA = Requests.TANGO_MEASUREMENT_REQUEST,
        RESULT_PROJECT_SETTING = Requests.PROJECT_SETTING_REQUEST,
        RESULT_PROJECT_INFO = Requests.PROJECT_INFO_REQUEST,
        RESULT_LEGEND_SELECT = Requests.LEGEND_SELECT_REQUEST,
        RESULT_ROLL_ESTIMATE_OPTION = Requests.ROLL_ESTIMATE_OPTION_REQUEST,
        RESULT_PRODUCT_UPDATE = Requests.PRODUCT_UPDATE_REQUEST,
    }
}
