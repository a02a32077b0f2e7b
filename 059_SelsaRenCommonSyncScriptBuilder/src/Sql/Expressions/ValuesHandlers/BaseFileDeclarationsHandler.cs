using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers
{
    /// <summary>
    ///     Provides mechanism to populate list of FileDeclarations for a filegroup.
    /// </summary>
    internal abstract class BaseFileDeclarationsHandler : IValuesHandler<string, FileDeclaration>
    {
        #region Properties

        /// <summary>
        ///     Gets a value indicating whether this instance has any changes.
        /// </summary>
        public abstract bool HasChanges { get; }

        #endregion

        #region Fields

        /// <summary>
        ///     The file declaration options handler
        /// </summary>
        protected FileDeclarationOptionsHandler m_fileDeclarationOptionsHandler;

        private readonly ISqlGenerator m_sqlGenerator;

        #endregion

        public abstract void AddNewValue(FileDeclaration newValue);
        public abstract void AddValueChange(FileDeclaration oldValue, FileDeclaration newValue);
        public abstract void AddDropValues(FileDeclaration oldValue);

        #region Constructors and destructors

        protected BaseFileDeclarationsHandler(ISqlGenerator sqlGenerator)
        {
            m_sqlGenerator = sqlGenerator;
        }

        #endregion

        /// <summary>
        ///     Gets the key of the specified value that will be used to perform SELECT statements.
        /// </summary>
        /// <param name="value">The value that is the base for calculation of key.</param>
        /// <returns></returns>
        public string GetKey(ValueEntry<FileDeclaration> value)
        {
            //Клучот е комбинација од името на датотеката и примарност.
            IdentifierOrValueExpression name = GetDeclarationName(value.Entry);
            // The key joins the scripted logical name with the primary flag, e.g. a file "Data1"
            // on the primary filegroup gives "Data1[True]", so the same name with a different
            // primary flag does not match.
            return string.Format("{0}[{1}]", BaseExpression.BuildSqlFragmentString(m_sqlGenerator, name), value.Entry.IsPrimary);
        }

        /// <summary>
        ///     Gets the matching value, or null when nothing found.
        /// </summary>
        /// <param name="searchedValue">The searched value.</param>
        /// <param name="values">The values being searched.</param>
        public FileDeclaration GetMatchingValue(IList<ValueEntry<FileDeclaration>> values,
            ValueEntry<FileDeclaration> searchedValue)
        {
            string searchedKey = GetKey(searchedValue);
            // Keys are compared ordinally and case-sensitively, so names that differ only in case
            // are treated as different files.
            return values.Where(v => GetKey(v).Equals(searchedKey)).Select(v => v.Entry).FirstOrDefault();
        }

        /// <summary>
        ///     Determines whether the value has been changed (the keys are already matched at this stage).
        /// </summary>
        /// <param name="oldValue">Old file declaration.</param>
        /// <param name="newValue">New file declaration.</param>
        /// <returns>true, if the values are considered different.</returns>
        public bool IsValueChanged(FileDeclaration oldValue, FileDeclaration newValue)
        {
            // A change of primary flag counts as a change even though it is part of the key, so no
            // option comparison is needed in that case.
            if (oldValue.IsPrimary != newValue.IsPrimary)
                return true;

            // A fresh options handler is made on every call, so HasChanges reflects only the
            // latest pair compared and the field holds that pair's new and modified options.
            m_fileDeclarationOptionsHandler = new FileDeclarationOptionsHandler(m_sqlGenerator);
            BaseExpression.SelectChanges(oldValue.Options, newValue.Options, m_fileDeclarationOptionsHandler);
            return m_fileDeclarationOptionsHandler.HasChanges;
        }

        #region Methods

        /// <summary>
        ///     Gets the name of the FileDeclaration
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Logical name of the file.</returns>
        private static IdentifierOrValueExpression GetDeclarationName(FileDeclaration value)
        {
            // Only the original NAME option counts; a NEWNAME option is ignored so that a rename
            // still matches the file by its old logical name.
            FileDeclarationOption declarationOption = value.Options.Where(
                v =>
                v.OptionKind == FileDeclarationOptionKind.Name && (((NameFileDeclarationOption) v).IsNewName == false)).
                FirstOrDefault();
            if (declarationOption == null)
            {
                // A declaration with no NAME option cannot be keyed, and the lookup fails with an
                // exception instead of matching on a blank name.
                throw new KeyNotFoundException();
            }
            
            return ((NameFileDeclarationOption)declarationOption).LogicalFileName;
        }

        #endregion
    }
}
