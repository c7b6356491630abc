namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Licence of the iPhone app.
    /// </summary>
    public interface IM2IPhoneLicense : IM2IOsLicense
    {
    }
}
