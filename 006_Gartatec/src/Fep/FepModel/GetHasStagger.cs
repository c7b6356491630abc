namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Tells whether the layout being checked has staggered cuts (LayoutSetting.DetectChange).
    /// </summary>
    public delegate bool GetHasStagger();
}
