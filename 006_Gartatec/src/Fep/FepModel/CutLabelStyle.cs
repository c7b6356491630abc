namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// How much a layout cut's label shows. Each level adds to the one below it: the piece number,
    /// then the roll letters, the shape label, the size and the group. Long is the fullest;
    /// RollCutLabel (roll letters and piece) and Format3 (the third level) name levels by use.
    /// </summary>
    public enum CutLabelStyle
    {
        Short = 0,
        ExceptShape = 1,
        RollCutLabel = ExceptShape,
        ExceptSize = 2,
        Format3 = ExceptSize,
        Completed = 3,
        CompletedWithGroup = 4,
        Long = CompletedWithGroup
    }
}
