/*
 * Joins both tool-host contracts and adds the Android View being hosted.
 */
using Android.Views;


namespace Gartatec.Sketchs.Tools
{
    public interface ISketchViewToolHost : ISketchToolHost, IToolHost
    {
        View View { get; }
    }
}
