/*
 * Holds the databases of the selected server; the list starts empty so it can be filled without a
 * null check.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class DatabaseViewModel
    {
        public Guid SelectedServer { get; set; }
        public List<DatabaseModel> Databases { get; set; }
        public DatabaseViewModel()
        {
            Databases = new List<DatabaseModel>();
        }
    }
}
