namespace Gartatec.Production
{
    /// <summary>
    /// A product counted by the piece (answered by CountProduct).
    /// </summary>
    public interface ICountProduct : IProduct
    {
    }
}
