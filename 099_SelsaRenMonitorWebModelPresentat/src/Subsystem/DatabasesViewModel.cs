/*
 * Holds databases as an IEnumerable, which starts as an empty list and so is not null until
 * reassigned.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
    public class DatabasesViewModel
    {
        public DatabasesViewModel()
        {
            DatabaseViews = new List<Database>();
        }
        public IEnumerable<Database> DatabaseViews { get; set; }
    }
}
