using SelsaRen.Common.Scripting;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Defines an operations database object.
    /// </summary>
    public interface IMappedObject
    {
        /// <summary>
        /// The object's schema.
        /// </summary>
        string Schema { get; }

        /// <summary>
        /// The object's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Kind of the SQL object, taken from the scripting library's class enum.
        /// </summary>
        SqlObjClass ObjectType { get; }
    }
}
