namespace Gartatec.Production
{
    using System.Collections.Generic;

    /// <summary>
    /// A product estimated by volume, such as grout (answered by VolumeProduct).
    /// </summary>
    public interface IVolumeProduct : IProduct
    {
        IList<GroutCoverageItem> GroutCoverageItems { get; }
        void SetGroutCoverageItems(IList<GroutCoverageItem> items);
    }
}
