namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A top-level poly line that carries assignments (answered by FepTopPolyLine).
    /// </summary>
    public interface IFepTopPolyLine : ITopPolyLine, IFepPolyLine, IFepTopLevelShape
    {
    }
}
