/*
 * Row pairing a database id with a database user, stored under the default framework schema.
 */
namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public class UserMappings : FrameworkPoco {
        public int DatabaseID { get; set; }
        public string DatabaseUser { get; set; }
    }
}
