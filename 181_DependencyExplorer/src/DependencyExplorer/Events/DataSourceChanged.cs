/*
 * Event arguments that carry the database session involved in a change of data source.
 */
using System;
using SelsaRen.Common.Db;

namespace DependencyExplorer.Events
{
    public class DataSourceChanged : EventArgs

    {
        /// <summary>
        /// The select session.
        /// </summary>
        public IDatabaseInfo Session { get; set; }
        public DataSourceChanged(IDatabaseInfo session)
        {
            Session = session;
        }
    }
}
