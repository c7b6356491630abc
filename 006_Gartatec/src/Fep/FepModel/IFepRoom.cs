namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// The room of the Fep model (FepRoom), as the editor's tools and the reports see it.
    /// </summary>
    public interface IFepRoom : IRoom, IFepTopLevelShape
    {
    }
}
