using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Defines the SQL Server 2016 event
    /// For SQL Server 2005: Derived from ISql2005CommentedObject
    /// For SQL Server 2008: no changes
    /// For SQL Server 2012: no changes
    /// For SQL Server 2014: no changes
    /// For SQL Server 2016: no changes
    /// </summary>
    public class Sql2016EventType : Sql2014EventType
    {
        /// <summary>
        /// The internal constructor keeps instances from being made outside this assembly.
        /// </summary>
        internal Sql2016EventType()
        {
        }
    }
}
