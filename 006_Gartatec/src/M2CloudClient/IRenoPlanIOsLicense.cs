namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Licence of the renovation planning app for iOS.
    /// </summary>
    public interface IRenoPlanIOsLicense : IM2FepWinLicense
    {
    }
}
