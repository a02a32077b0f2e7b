/*
 * Adds the SQL Server 2012 assembly, which inherits all 2008 assembly behaviour and only changes
 * the type of assembly file it creates.
 */
namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012Assembly
    /// </summary>
    public class Sql2012Assembly : Sql2008Assembly, ISql2012ServerScopedObject
    {

        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Assembly()
        {
        }

        #endregion Constructor

        #region Property overrides

        #endregion Property overrides

        #region Method overrides

        #endregion Method overrides
        /// <summary>
        /// Assembly files built for this assembly are the 2012 kind.
        /// </summary>
        internal override Sql2005AssemblyFile CreateAssemblyFile() => new Sql2012AssemblyFile();
    }
}
