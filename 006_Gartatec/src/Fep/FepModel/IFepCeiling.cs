namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A ceiling that carries plan regions and counts (answered by FepCeiling).
    /// </summary>
    public interface IFepCeiling : ICeiling, IPlanArea
    {
    }
}
