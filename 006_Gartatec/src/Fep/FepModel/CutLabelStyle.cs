namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// How much a roll cut label tells; each style adds to the ones before it.
    /// </summary>
    public enum CutLabelStyle
    {
        RollCutLabel,
        ExceptShape,
        ExceptSize,
        Completed,
        CompletedWithGroup,
    }
}
