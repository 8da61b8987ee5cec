namespace SolteVan
{
    /// <summary>
    /// The video portals the library tells apart by host name; Unknown is any other host.
    /// </summary>
    public enum VideositesPortals
    {
        Unknown,
        Archiveorgmovies,
        Youtube,
        Dailymotion,
        Metacafe,
        Myspace,
        Veoh,
        Bliptv,
        Googlevideos,
        Openload,
        Ro65,
        Arte,
        Dreisat,
        Facebook,
        Vevo
    }

    /// <summary>
    /// Download qualities, from the highest down; Best takes whatever is highest.
    /// </summary>
    public enum VideositesQualities
    {
        Best,
        FULL_HA,
        Standard
    }
}
