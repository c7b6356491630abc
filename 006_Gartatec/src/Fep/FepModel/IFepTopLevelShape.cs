namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;

    /// <summary>
    /// A top-level shape whose assignments the estimate collects (rooms, stairways, top elevations, plan counts, poly lines).
    /// </summary>
    public interface IFepTopLevelShape : ITopLevelShape
    {
    }
}
