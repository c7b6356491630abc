namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Licence of the Android phone app.
    /// </summary>
    public interface IM2DroidPhoneLicense : IM2DroidLicense
    {
    }
}
