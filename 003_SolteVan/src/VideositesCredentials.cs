namespace SolteVan
{
    /// <summary>
    /// What a portal asks for when logging in.
    /// </summary>
    public interface IVideositesCredentials
    {
        bool HasUsername { get; }
        bool HasPassword { get; }
        bool HasCookies { get; }
        bool HasSpecialUsername { get; }
        bool IsPasswordOptional { get; }
        bool HasFolderDl { get; }
    }

    public class VideositesCredentials : IVideositesCredentials
    {
        public VideositesCredentials(bool hasUsername, bool hasPassword, bool hasCookies, bool hasSpecialUsername, bool isPasswordOptional, bool hasFolderDl)
        {
            HasUsername = hasUsername;
            HasPassword = hasPassword;
            HasCookies = hasCookies;
            HasSpecialUsername = hasSpecialUsername;
            IsPasswordOptional = isPasswordOptional;
            HasFolderDl = hasFolderDl;
        }

        public bool HasUsername { get; }
        public bool HasPassword { get; }
        public bool HasCookies { get; }
        public bool HasSpecialUsername { get; }
        public bool IsPasswordOptional { get; }
        public bool HasFolderDl { get; }
    }
}
