/*
 * Describes one database of a server for display, with enabled and system flags.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class DatabaseModel
    {

        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public int DatabaseId { get; set; }
       


        public string DatabaseName { get; set; }
        public bool Enabled { get; set; }
        public bool IsSystemDatabase { get; set; }
        /// <summary>
        /// Image builds a new relative Uri named Database on each read, the same for every
        /// database.
        /// </summary>
        public Uri Image => new Uri("Database", UriKind.Relative);
       
        }
}
