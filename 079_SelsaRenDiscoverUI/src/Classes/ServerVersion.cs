/*
 * Describes one server build: its version string, related KB article, link, description and
 * release date.
 */
namespace SelsaRen.Discover.UI.Classes
{
    public class ServerVersion
    {
        public string BuildVersion { get; set; }
        public string KBArticle { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public string ReleaseDate { get; set; }

        public ServerVersion()
        {

        }
    }
}
