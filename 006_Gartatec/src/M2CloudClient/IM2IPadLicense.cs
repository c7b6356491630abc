namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Licence of the iPad app.
    /// </summary>
    public interface IM2IPadLicense : IM2IOsLicense
    {
    }
}
