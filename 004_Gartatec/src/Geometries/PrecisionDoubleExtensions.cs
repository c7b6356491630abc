/*
 * Holds one private helper that wraps a double as a PrecisionDouble, passing 0 as the second
 * argument.
 */
using Gartatec.Measurement;

namespace Gartatec.Geometries;

public static class PrecisionDoubleExtensions
{
    private static PrecisionDouble ToPrecisionDouble(this double value)
    {
        return new PrecisionDouble(value, 0);
    }
}
