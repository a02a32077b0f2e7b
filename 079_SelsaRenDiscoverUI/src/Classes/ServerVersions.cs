/*
 * Groups ServerVersion entries under a version label and update date. The list is not created here
 * and stays null until assigned.
 */
using System.Collections.Generic;

namespace SelsaRen.Discover.UI.Classes
{
    public class ServerVersions
    {
        public string Version { get; set; }
        public string DateOfUpdate { get; set; }
        public List<ServerVersion> ServerVersion { get; set; }

        public ServerVersions()
        {

        }
    }
}
