using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers
{
    /// <summary>
    /// Provides mechanism to populate list of FilegroupDefinitions for a schema.
    /// </summary>
    internal abstract class BaseFileGroupsHandler : IValuesHandler<string, FileGroupDefinition>
    {
        #region Fields

        private BaseFileDeclarationsHandler m_fileDeclarationsHandler;

        private readonly ISqlGenerator m_sqlGenerator;

        #endregion

        protected abstract BaseFileDeclarationsHandler CreateFileDeclarationsHandler(ISqlGenerator sqlGenerator, FileGroupDefinition newValue);
        public abstract void AddNewValue(FileGroupDefinition newValue);
        public abstract void AddValueChange(FileGroupDefinition oldValue, FileGroupDefinition newValue);
        public abstract void AddDropValues(FileGroupDefinition oldValue);

        #region Constructors and destructors

        protected BaseFileGroupsHandler(ISqlGenerator sqlGenerator)
        {
            m_sqlGenerator = sqlGenerator;
        }

        #endregion

        /// <summary>
        ///     Gets the key of the specified value that will be used to perform SELECT statements.
        /// </summary>
        /// <param name="value">The value that is the base for calculation of key.</param>
        /// <returns></returns>
        public string GetKey(ValueEntry<FileGroupDefinition> value)
        {
            // Filegroups match by name alone, so a renamed filegroup shows up as one drop and one
            // add.
            return GetName(value.Entry);
        }

        /// <summary>
        ///     Gets the matching value, or null when nothing found.
        /// </summary>
        /// <param name="searchedValue">The searched value.</param>
        /// <param name="values">The values being searched.</param>
        public FileGroupDefinition GetMatchingValue(IList<ValueEntry<FileGroupDefinition>> values,
            ValueEntry<FileGroupDefinition> searchedValue)
        {
            string searchedName = GetName(searchedValue.Entry);
            // An unnamed filegroup gets an empty key, so any two unnamed filegroups match each
            // other.
            return values.Where(v => GetName(v.Entry).Equals(searchedName)).Select(v => v.Entry).FirstOrDefault();
        }

        /// <summary>
        ///     Determines whether the filegroup has been changed (the keys are already matched at this stage).
        /// </summary>
        /// <param name="oldValue">Old filegroup.</param>
        /// <param name="newValue">New filegroup.</param>
        /// <returns>true, if the values are considered different.</returns>
        public bool IsValueChanged(FileGroupDefinition oldValue, FileGroupDefinition newValue)
        {
            // A change to the DEFAULT flag alone is enough to report a change, and the file
            // comparison is skipped.
            if (oldValue.IsDefault != newValue.IsDefault)
                return true;

            // The derived class builds the file handler for this filegroup; it is replaced on each
            // call and so holds only the most recent comparison.
            m_fileDeclarationsHandler = CreateFileDeclarationsHandler(m_sqlGenerator, newValue);
            BaseExpression.SelectChanges(oldValue.FileDeclarations, newValue.FileDeclarations, m_fileDeclarationsHandler);
            return m_fileDeclarationsHandler.HasChanges;
        }

        #region Methods

        /// <summary>
        ///     Gets the name of the filegroup
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Name of the filegroup.</returns>
        private static string GetName(FileGroupDefinition value)
        {
            if (value.Name != null)
                return value.Name.Value;
            
            return string.Empty;
        }

        #endregion
    }
}
