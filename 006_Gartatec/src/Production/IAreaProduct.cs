namespace Gartatec.Production
{
    /// <summary>
    /// A product estimated by area (answered by AreaProduct).
    /// </summary>
    public interface IAreaProduct : IProduct
    {
    }
}
