namespace Gartatec.Production
{
    /// <summary>
    /// Gives the localized text of a key, or null when there is none (ProductLocalization.LocalizationFunction).
    /// </summary>
    public delegate string ProductLocalizationFunc(string key);
}
