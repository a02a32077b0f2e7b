/*
 * Describes a label by name, comment, user, version string and creation time. It can be built
 * empty and filled through setters, or all at once.
 */
using System;

namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class LabelDetails
    {
        public string Comment { get; set; }
        public DateTime Created { get; set; }
        public string Name { get; set; }
        public string User { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Leaves Created at DateTime's default and all strings null.
        /// </summary>
        public LabelDetails()
        {
        }

        public LabelDetails(DateTime created, string name, string version, string user, string comment)
        {
            Created = created;
            Name = name;
            Version = version;
            User = user;
            Comment = comment;
        }
    }
}
