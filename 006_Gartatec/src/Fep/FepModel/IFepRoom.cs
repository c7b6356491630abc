namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// The room of the Fep model (FepRoom): a room whose assignments the estimate collects.
    /// </summary>
    public interface IFepRoom : IRoom, IFepTopLevelShape
    {
    }
}
