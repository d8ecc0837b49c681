/*
 * Holds the API port setting, which defaults to "5006" when unset.
 */
namespace Entities.ApiSettings
{
    public class ApiSettings
    {
        public string port { get; set; } = "5006";
    }
}
