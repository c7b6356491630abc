/*
 * Receives a length value, given as a string, through Measure.
 */
namespace Gartatec.Sketchs.Tools
{
    public interface IMeasurable
    {
        void Measure(string length);
    }

}
