namespace Ralbevel.Localization
{
    /// <summary>Where the translations come from (named by AssemblyTranslationProvider).</summary>
    public enum TranslationProviderType
    {
        Resx,
        Xml
    }
}
