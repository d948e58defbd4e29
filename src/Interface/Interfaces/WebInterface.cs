/*
 * Fetches what the client shows from the web: the script catalogue is downloaded as JSON from the
 * address in the ScriptHubUrl setting and read into a ScriptHubHolder, synchronously.
 */
using System.Configuration;
using System.Net;
using System.Text;
using Interface.Static.Data;
using Newtonsoft.Json;

namespace Interface.Interfaces
{
    public static class WebInterface
    {
        public static ScriptHubHolder GetScriptHubData()
        {
            using (var Client = new WebClient { Encoding = Encoding.UTF8 })
                return JsonConvert.DeserializeObject<ScriptHubHolder>(Client.DownloadString(ConfigurationManager.AppSettings["ScriptHubUrl"]));
        }
    }
}
