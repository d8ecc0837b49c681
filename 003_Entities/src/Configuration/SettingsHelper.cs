using Newtonsoft.Json;
using System.IO;

namespace Entities.Configuration
{
    public static class SettingsHelper
    {
        public static string GetDbFolder()
        {
            // Path is relative to the working directory; missing file throws.
            var text = File.ReadAllText(Path.Combine("Configuration", "Settings.json"));
            var settings = JsonConvert.DeserializeObject<Settings>(text);

            return settings.DbFolder;
        }
    }
}
