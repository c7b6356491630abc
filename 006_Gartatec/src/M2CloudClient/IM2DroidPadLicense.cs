namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Licence of the Android tablet app.
    /// </summary>
    public interface IM2DroidPadLicense : IM2DroidLicense
    {
    }
}
