/*
 * Carries the wall-unit copy under edit plus two flags for the opening dialog.
 */
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Dialogs
{
    public class OpeningDetailInfo
    {
        public IWallUnit Wall { get; set; }

        public bool ShowExtraItem { get; set; }

        public bool IsShowDoorParameterEntry { get; set; }
    }
}
