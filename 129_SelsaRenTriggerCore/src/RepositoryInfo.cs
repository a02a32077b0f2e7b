/*
 * Holds one server's repository name and the list of databases recorded under it.
 */
using System.Collections.Generic;

namespace SelsaRen.Trigger.Core
{
    public class RepositoryInfo
    {
        public List<string> Databases = new List<string>();
        public string Repository { get; set; }
        public string Server { get; set; }
    }
}
