using Gartatec.Droid.Utils;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Request codes the editor starts its screens with, the values of RequestCode that the phone
    /// and tablet editors read the results back by.
    /// </summary>
    public static class Requests
    {
        public const int MODIFY_IMAGE_REQUEST = (int)RequestCode.ImportImage;
        public const int TANGO_MEASUREMENT_REQUEST = (int)RequestCode.Tango;
        public const int PROJECT_SETTING_REQUEST = (int)RequestCode.Setting;
        public const int PROJECT_INFO_REQUEST = (int)RequestCode.EnterProjectInfo;
        public const int LEGEND_SELECT_REQUEST = (int)RequestCode.Legend;
        public const int LAYERS_REQUEST = (int)RequestCode.SelectLayer;
    }
}
