/*
 * Holds a database value and a server value, both typed only as object.
 */
namespace SelsaRen.Search.Controls
{
    internal class ObjectPoco
    {
        public object Database { get; set; }
        public object Server { get; set; }
    }
}
