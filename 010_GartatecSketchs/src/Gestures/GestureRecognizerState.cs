/*
 * Stage of a gesture, passed with pan, rotate and double-pan callbacks.
 */
namespace Gartatec.Sketchs.Gestures
{
    public enum GestureRecognizerState
    {
        Possible,
        Began,
        Changed,
        Ended,
        Cancelled,
        Failed
    }
}
