namespace Gartatec.Production
{
    using Gartatec.Measurement;

    /// <summary>
    /// A product estimated by length (answered by LinearProduct).
    /// </summary>
    public interface ILinearProduct : IProduct
    {
        double Width { get; }
        PrecisionDouble PreWidth { get; set; }
    }
}
