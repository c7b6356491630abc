namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// How far a roll estimate may reset the seams and layout directions that were set by hand; higher values reset more.
    /// </summary>
    public enum EstimateDirPriority
    {
        ResetNone,
        PreferSeamOptimization,
        HigherPriorityBuildingSeam,
    }
}
