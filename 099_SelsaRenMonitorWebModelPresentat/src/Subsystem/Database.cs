/*
 * A database entry with an Id, a Name and a system database flag.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
    public class Database
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsSystemDatabase { get; set; }
        /// <summary>
        /// Builds a new relative Uri from the fixed text Database on every read.
        /// </summary>
        public Uri Image
        {
            get
            {
                return new Uri("Database", UriKind.Relative);
            }
        }
    }
}
