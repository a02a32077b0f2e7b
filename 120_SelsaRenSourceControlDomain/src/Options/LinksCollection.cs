using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.DatabaseLayer;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The linked databases, one link per server and database.
    /// </summary>
    public class LinkDatabaseInfoCollection
    {
        public List<LinkDatabaseInfo> Links { get; set; } = new List<LinkDatabaseInfo>();

        public LinkDatabaseInfo GetLink(MsSQLConnectionInfo session)
        {
            var key = new ServerAndDb(session.ServerName, session.DatabaseName);
            return Links.FirstOrDefault(link => link.DatabaseInfo.ServerAndDb.Same(key));
        }

        public void AddLink(LinkDatabaseInfo link)
        {
            Links.RemoveAll(l => l.DatabaseInfo.ServerAndDb.Same(link.DatabaseInfo.ServerAndDb));
            Links.Add(link);
        }

        public void RemoveLink(MsSQLConnectionInfo session)
        {
            var key = new ServerAndDb(session.ServerName, session.DatabaseName);
            Links.RemoveAll(link => link.DatabaseInfo.ServerAndDb.Same(key));
        }
    }
}
