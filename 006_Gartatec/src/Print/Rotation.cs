namespace Gartatec.Print
{
    /// <summary>
    /// Text and image rotation on a printed page.
    /// </summary>
    public enum Rotation
    {
        None,
        Up,
        Down,
        RotationLeft,
        RotationRight
    }
}
