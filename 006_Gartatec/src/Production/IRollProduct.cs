/*
 * Describes a roll good through pairs of members: a read-only double for each size, estimating
 * size, margin, repeat and drop, beside a settable PrecisionDouble with the same name after Pre,
 * so through this interface each of them is changed only by its Pre member.
 */
namespace Gartatec.Production
{
    using Gartatec.Measurement;

    /// <summary>
    /// A roll good: its roll size, margins and pattern repeat (answered by RollProduct).
    /// </summary>
    public interface IRollProduct : IAreaProduct
    {
        double Width { get; }
        PrecisionDouble PreWidth { get; set; }
        double EstimatingWidth { get; }
        PrecisionDouble PreEstimatingWidth { get; set; }
        double WidthMargin { get; }
        PrecisionDouble PreWidthMargin { get; set; }
        double Length { get; }
        PrecisionDouble PreLength { get; set; }
        double EstimatingLength { get; }
        PrecisionDouble PreEstimatingLength { get; set; }
        double LengthMargin { get; }
        PrecisionDouble PreLengthMargin { get; set; }
        /// <summary>
        /// HasPattern has no Pre partner and can't be set here.
        /// </summary>
        bool HasPattern { get; }
        double HoriRepeat { get; }
        PrecisionDouble PreHoriRepeat { get; set; }
        double HoriDrop { get; }
        PrecisionDouble PreHoriDrop { get; set; }
        double VertRepeat { get; }
        PrecisionDouble PreVertRepeat { get; set; }
        double VertDrop { get; }
        PrecisionDouble PreVertDrop { get; set; }
    }
}
