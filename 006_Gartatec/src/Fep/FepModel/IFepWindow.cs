namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A window that carries assignments (answered by FepWindow).
    /// </summary>
    public interface IFepWindow : IWindow, IPlanShape
    {
    }
}
