// Stand-in for the obfuscated string tables and constant classes that the shipped parts call
// (their decoders and data were not shipped). Nothing is decoded: every lookup returns no text.

namespace StringResources
{
    public static class StringTable
    {
        public static string BFvWlZoOPc(int id) { return string.Empty; }
    }
}

namespace MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL
{
    public static class OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE
    {
        public static object DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(int id) { return string.Empty; }
    }
}

namespace CCAKNCMGLMPEEIIFOOGOCENFDMEPNKAPKEIG
{
    public static class IKPAANIOPDCBNEBKNFDCBNNKAHKJOHCKDBFD
    {
        public static readonly string CFOBBHEIGIIOHODFEJKFDNFONBELKEJBNGBF = string.Empty;
    }

    public static class IHFFONJNFDFLNLOJLDFMEFIPMBPFCOBFBODE
    {
        public static readonly string EOILAGBJMOLFFLOKBMCLGADKCLOMNMGECOBP = string.Empty;
    }
}

namespace Ralbevel.ApplicationUtils
{
    public static class OlgNamesCDP
    {
        public static readonly string UserProfileUpdateRequestResultText = string.Empty;
        public static readonly string MarkupBB = string.Empty;
    }
}
