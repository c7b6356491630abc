namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Gives the label of the next new room (FepShapeCmds.SplitRoom).
    /// </summary>
    public delegate string GetNextRoomLabel();
}
