namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Which products FepShape lists for a set of assignments.
    /// </summary>
    public enum AssignedProductsType
    {
        /// <summary>The assigned products and tile replacers themselves.</summary>
        AssignmentList,
        /// <summary>Combos expanded into their children and add-ons, the combos left out.</summary>
        EstimationList,
        /// <summary>Combos expanded into their children and add-ons, the combos kept.</summary>
        CombinedList,
        /// <summary>Tile patterns listed whole, without their tiles.</summary>
        withoutTilePatternDetail = AssignmentList,
    }
}
