using System.Configuration;

namespace Ralbevel.ApplicationUtils
{
    public static class EMSettings
    {
        /// <summary>
        /// Check if user settings should be upgraded, happening only once after upgrade installation
        /// </summary>
        /// <param name="settings">Instance of application settings</param>
        public static void DoUpgrade(ApplicationSettingsBase settings)
        {
            try
            {
                if ((bool)settings["RequiresUpgrade"])
                {
                    settings.Upgrade();
                    // The flag is cleared and saved straight after Upgrade so that the next start
                    // does not pull in older settings again.
                    settings["RequiresUpgrade"] = false;
                    settings.Save();
                }
            }
            catch (SettingsPropertyNotFoundException ex)
            {
                throw ex;
            }
        }
    }
}
