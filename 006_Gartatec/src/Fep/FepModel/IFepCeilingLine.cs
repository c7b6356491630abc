namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A ceiling line or arc that carries linear and count assignments (answered by FepCeilingLine, FepCeilingArc).
    /// </summary>
    public interface IFepCeilingLine : ICeilingLine, IPlanLine
    {
    }
}
