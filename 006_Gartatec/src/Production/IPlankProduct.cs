namespace Gartatec.Production
{
    using Gartatec.Measurement;

    /// <summary>
    /// A plank of random length between a minimum and a maximum (answered by PlankProduct).
    /// </summary>
    public interface IPlankProduct : ITileProduct
    {
        double MaxLength { get; }
        PrecisionDouble PreMaxLength { get; set; }
        double MinLength { get; }
        PrecisionDouble PreMinLength { get; set; }
    }
}
