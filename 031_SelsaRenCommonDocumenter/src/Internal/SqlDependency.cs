/*
 * Wraps one SqlObject with an integer level and offers static accessors that turn a dependency
 * into its level text, type name, image and link. DependencyInformation separately holds two lists
 * of objects: one of children and one of parents.
 */
using System.Globalization;

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
    internal class SqlDependency
    {
        internal SqlDependency(SqlObject obj, int level)
        {
            Obj = obj;
            Level = level;
        }

        public int Level { get; }

        public SqlObject Obj { get; }

        /// <summary>
        /// The image is chosen from the wrapped object alone, so the context argument does not
        /// change the result.
        /// </summary>
        internal static ImageType GetDependencyImageType(OnlineDatabaseContext context, SqlDependency dep)
        {
            return GeneralHelper.GetImageType(dep.Obj);
        }

        /// <summary>
        /// Invariant culture gives plain digits, so level 3 becomes "3" on every locale.
        /// </summary>
        internal static string GetDependencyLevel(SqlDependency dependency)
        {
            return dependency.Level.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetDependencyType(SqlDependency dependency)
        {
            return GeneralHelper.GetObjectTypeName(dependency.Obj.ObjectClass);
        }

        /// <summary>
        /// Only the wrapped object feeds the link, and the scripting and options arguments are not
        /// read here.
        /// </summary>
        internal static ObjectLink GetLinkedObject(
                                                    Internal.DataSources.OnlineDatabaseDataSource scripting,
                                                    Internal.Options.DocOptions options,
                                                    SqlDependency dependency)
        {
            return new ObjectLink(dependency.Obj);
        }
    }

    /// <summary>
    /// Class describes SqlObject dependencies (child and parent-dependencies)
    /// </summary>
    internal class DependencyInformation
    {
        /// <summary>
        /// Neither list is created here, so Childs and Parents return null until a caller assigns
        /// them.
        /// </summary>
        private System.Collections.Generic.List<SqlObject> m_childs;

        private System.Collections.Generic.List<SqlObject> m_parents;

        /// <summary>
        /// Gets or sets a list of SqlObjects that are child dependencies of current objest
        /// </summary>
        public System.Collections.Generic.List<SqlObject> Childs
        {
            get { return m_childs; }
            set { m_childs = value; }
        }

        /// <summary>
        /// Gets or sets a list of SqlObjects that are parent dependencies of current objest
        /// </summary>
        public System.Collections.Generic.List<SqlObject> Parents
        {
            get { return m_parents; }
            set { m_parents = value; }
        }
    }
}
