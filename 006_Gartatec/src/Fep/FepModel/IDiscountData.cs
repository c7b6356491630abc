namespace Gartatec.Fep.FepModel
{
    using System.ComponentModel;
    using Gartatec.Measurement;
    using Gartatec.Xmlable;

    /// <summary>
    /// The discount of a worksheet: a fixed amount or a percentage (answered by DiscountData).
    /// </summary>
    public interface IDiscountData : IXmlable, INotifyPropertyChanged
    {
        PrecisionDouble? ConstantValue { get; set; }
        PrecisionDouble? Percentage { get; set; }
        bool IsPercentage { get; set; }
    }
}
