namespace SolteVan
{
    /// <summary>
    /// What a portal asks for when logging in (handed back to Login as it came).
    /// </summary>
    public interface IVideositesCredentials
    {
    }

    public class VideositesCredentials : IVideositesCredentials
    {
        public VideositesCredentials(bool hasUsername, bool hasPassword, bool hasCookies, bool hasSpecialUsername, bool isPasswordOptional, bool hasFolderDl)
        {
        }
    }
}
