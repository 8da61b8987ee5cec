namespace Ralbevel.ApplicationUtils
{
    public partial class AppHelper
    {
        /// <summary>Names of the registry values (product root) that hold the shop, demo and support addresses.</summary>
        public static class RegistryValues
        {
            public const string BuyLink = "BuyLink";
            public const string DemoLink = "DemoLink";
            public const string Email = "Email";
            public const string EmailRequestUrl = "EmailRequestUrl";
            public const string HomeLocation = "HomeLocation";
            public const string TrackingWSDLUrl = "TrackingWSDLUrl";
            public const string TrialLink = "TrialLink";
            public const string WebshopLink = "WebshopLink";
        }
    }
}
