using System;
using System.Diagnostics;
using System.Net;
using System.Xml.Linq;

namespace RegistrationNotifications
{
    /// <summary>
    /// Fetches a notifier message (an XML element with msg and url attributes, as the registration
    /// system writes them) and opens the page it names in the browser.
    /// </summary>
    class UrlLauncher
    {
        public void GetXMLMessage(string notifierUrl)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    XElement message = XElement.Parse(client.DownloadString(notifierUrl));
                    string url = (string)message.Attribute("url");
                    Trace.WriteLine(string.Format("NOTIFIER: {0}", (string)message.Attribute("msg")));
                    if (url != null && (url.StartsWith("http://") || url.StartsWith("https://")))
                    {
                        Process.Start(url);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "RegistrationNotifications.UrlLauncher");
            }
        }
    }
}
