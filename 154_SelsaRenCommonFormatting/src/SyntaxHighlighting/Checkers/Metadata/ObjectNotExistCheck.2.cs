/*
 * Decides whether a prepared missing-object error should be reported by looking up the stored name
 * and type flags in metadata. Databases are tested by existence alone, and names that match a
 * data-type method are exempt when the flags include a function bit. Every other kind goes through
 * FindObject. When a database-qualified name is not found, the database name is kept in
 * NotLoadedDatabase alongside the true result.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Object not exist check
    /// </summary>
    internal class ObjectNotExistCheck : SyntaxErrorCheck
    {
        #region Fields
        /// <summary>
        /// Object name
        /// </summary>
        private readonly ObjectName m_name;

        /// <summary>
        /// Object types
        /// </summary>
        private readonly SqlTypes m_types;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="error">Syntax error</param>
        /// <param name="baseLocation">Text location</param>
        /// <param name="name">Name</param>
        /// <param name="types">Types</param>
        internal ObjectNotExistCheck(SyntaxError error, Location baseLocation, ObjectName name, SqlTypes types)
            : base(error, baseLocation)
        {
            m_name = name;
            m_types = types;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Need for add errors
        /// </summary>
        internal override bool NeedAddErrors(MetadataHelper metadataHelper)
        {
            // This is an exact equality test, so Database combined with other flags does not take
            // this branch and falls through to FindObject.
            if(m_types == SqlTypes.Database)
            {
                return !metadataHelper.ExistDatabase(m_name.Name);
            }

            // Any function bit in the flags is enough to apply the data-type method exemption,
            // which suppresses the error.
            if((m_types & SqlTypes.Function) != 0 && ObjectCheck.IsDataTypeMethod(m_name, metadataHelper))
            {
                return false;
            }

            bool notexist = metadataHelper.FindObject(m_name, m_types) == null;
            if(notexist && !string.IsNullOrEmpty(m_name.DatabaseName))
            {
                // The database part is recorded only on a miss. For a name such as otherdb.dbo.T
                // that is not found, NotLoadedDatabase becomes otherdb.
                NotLoadedDatabase = m_name.DatabaseName;
            }

            return notexist;
        }
        #endregion
    }
}
