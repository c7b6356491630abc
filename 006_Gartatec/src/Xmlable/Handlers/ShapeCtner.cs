namespace Gartatec.Xmlable.Handlers
{
    /// <summary>
    /// Carries the shapes of one copy or paste through serialization, as XmlableCtner does,
    /// under its own element name.
    /// </summary>
    [Xmlable("ShapeCtner", IsUnique = false)]
    public class ShapeCtner : XmlableCtner
    {
    }
}
