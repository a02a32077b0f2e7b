/*
 * Plain data record for a changeset, holding its creation time, version, user and commit message,
 * all with public setters.
 */
using System;
namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class Changeset
    {
        public string CommitMessage { get; set; }
        public DateTime Created { get; set; }
        public string User { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Arguments come in the order created, version, user, message, so version comes before
        /// user.
        /// </summary>
        public Changeset(DateTime created, string version, string user, string commitMessage)
        {
            Created = created;
            Version = version;
            User = user;
            CommitMessage = commitMessage;
        }
    }
}
