namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// How a plan is split into estimate areas: as one, by layer or by phase.
    /// </summary>
    public enum EstimateMode
    {
        None,
        ByLayer,
        ByPhase,
    }
}
