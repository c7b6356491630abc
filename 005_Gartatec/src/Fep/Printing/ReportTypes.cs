/*
 * Enums for report orientation and report kind. Each member carries a Description attribute with a
 * readable name, such as "Cut Sheet" for CutSheet and "Room Area List" for RoomList.
 */
using SkiaSharp;

namespace Gartatec.Fep.Printing
{
    public enum ReportDirection
    {
        [System.ComponentModel.Description("Portrait")]
        Portrait, 
        
        [System.ComponentModel.Description("Landscape")]
        Landscape
    }

    public enum ReportTypes
    {
        [System.ComponentModel.Description("Diagram")]
        Diagram,

        [System.ComponentModel.Description("Cut Sheet")]
        CutSheet,

        [System.ComponentModel.Description("Estimate Summary")]
        EstimateSummary,

        [System.ComponentModel.Description("Room Area List")]
        RoomList
    }
}
