namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A table of the Fep model (answered by FepTable).
    /// </summary>
    public interface IFepTable : ITable
    {
    }
}
