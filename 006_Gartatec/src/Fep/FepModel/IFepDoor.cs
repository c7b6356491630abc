namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A door whose threshold carries a transition assignment (answered by FepDoor).
    /// </summary>
    public interface IFepDoor : IDoor, IPlanShape
    {
        IAssignment TransAssignment { get; }
    }
}
