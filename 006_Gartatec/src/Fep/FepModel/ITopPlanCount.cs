namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// A count placed on its own in a layer, not on a shape (answered by TopPlanCount).
    /// </summary>
    public interface ITopPlanCount : IPlanCount, IFepTopLevelShape
    {
    }
}
