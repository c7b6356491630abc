namespace Gartatec.Production
{
    /// <summary>
    /// How a product is assigned to the shapes of a plan.
    /// </summary>
    public enum AssignType
    {
        None,
        Area,
        Linear,
        Count,
        Unknown,
    }
}
