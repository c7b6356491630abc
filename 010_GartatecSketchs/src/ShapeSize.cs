/*
 * Five ordered size steps, from VerySmall up to VeryLarge.
 */
namespace Gartatec.Sketchs
{
    public enum ShapeSize
    {
        VerySmall,
        Small,
        Medium,
        Large,
        VeryLarge
    }
}
