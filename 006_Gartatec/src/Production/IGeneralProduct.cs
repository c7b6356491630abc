namespace Gartatec.Production
{
    /// <summary>
    /// Labour or freight (answered by GeneralProduct).
    /// </summary>
    public interface IGeneralProduct : IProduct
    {
    }
}
