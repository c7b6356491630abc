namespace Gartatec.Dimensions
{
    /// <summary>
    /// The length unit the app shows; the several spellings are one unit each.
    /// </summary>
    public enum Units
    {
        FeetAndInches = 0,
        Imperial = FeetAndInches,

        Inches = 1,
        Inch = Inches,
        INCHES = Inches,
        inches = Inches,
        ImperialInches = Inches,

        Feet = 2,
        FEET = Feet,
        ft = Feet,
        ImperialFeet = Feet,

        Metric = 3,

        Millimeters = 4,
        Millimeter = Millimeters,
        mm = Millimeters,

        Centimeters = 5,
        Centimeter = Centimeters,
        cm = Centimeters,

        Meters = 6,
        Meter = Meters,
        m = Meters,
    }
}
