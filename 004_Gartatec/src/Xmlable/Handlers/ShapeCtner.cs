namespace Gartatec.Xmlable.Handlers
{
    /// <summary>
    /// Carries shapes through one serialization, as XmlableCtner carries any objects.
    /// </summary>
    public class ShapeCtner : XmlableCtner
    {
    }
}
