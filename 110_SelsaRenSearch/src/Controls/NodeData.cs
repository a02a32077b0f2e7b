/*
 * Pairs a Session with an ITabledObject in a single object. The constructor sets both, and both
 * stay settable afterwards.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Search.Controls
{
    /// <summary>
    /// Class Containing Node Data 
    /// </summary>
    internal class NodeData
    {
        public NodeData(Session cs, ITabledObject table)
        {
            this.Session = cs;
            this.Table = table;
        }

        public Session Session { get; set; }

        public ITabledObject Table { get; set; }
    }
}
