/*
 * Carries the label shape to save and a flag for each save target: room, shower and elevation.
 */
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Dialogs
{
    public class SaveTemplateInfo
    {
        public ILabelShape Shape;
        public bool SaveToRoom;
        public bool SaveToShower;
        public bool SaveToElevation;
    }
}
