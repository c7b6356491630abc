namespace Gartatec.Fep.FepModel
{
    using Gartatec.Fep.Model;
    using Gartatec.GeometryLib;

    /// <summary>
    /// One piece cut from a roll to cover part of a plan region (answered by Cut).
    /// </summary>
    public interface ICut : ISeamTreeNode, IAreaShape
    {
        bool Failed { get; }
        IPlanRegion PlanRegion { get; }
        Angle Rotation { get; set; }
        bool IsFirstCut { get; set; }
        bool IsStaggerable { get; set; }
        bool IsStaggerHead { get; set; }
        int PieceCutIndexInRollCut { get; set; }
        int RollCutIndexInAllRolls { get; set; }
        string DyeLot { get; set; }
        string CutLabel { get; }
        Point2d LabelPos { get; set; }
        string Group { get; set; }
        int GroupIndex { get; set; }
    }
}
