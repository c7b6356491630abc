namespace Gartatec.Util
{
    /// <summary>
    /// Licence of the stone worktop app for Windows.
    /// </summary>
    public interface IM2CtpWinLicense : Gartatec.M2CloudClient.IM2WinLicense
    {
    }
}
