namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Licence of the measuring app for iOS.
    /// </summary>
    public interface ITmpiOSLicense : IM2FepWinLicense
    {
    }
}
