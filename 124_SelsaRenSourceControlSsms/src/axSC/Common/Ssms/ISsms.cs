// The command target as the SSMS package (125) sees it.
namespace axSC.Common.Ssms
{
    public interface ISsms
    {
        /// <summary>
        /// The IDE command name of a menu class name.
        /// </summary>
        string AddNamespaceToName(string name);
    }
}
