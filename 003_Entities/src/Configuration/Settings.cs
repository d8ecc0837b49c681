/*
 * SettingsHelper deserializes Configuration/Settings.json into this type to read DbFolder.
 */
namespace Entities.Configuration
{
    public class Settings
    {
        public string DbFolder { get; set; }
    }
}
