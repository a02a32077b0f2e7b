using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers
{
    /// <summary>
    /// Provides mechanism to populate list of options for a file declaration.
    /// </summary>
    internal class FileDeclarationOptionsHandler : IValuesHandler<FileDeclarationOptionKind, FileDeclarationOption>
    {
        #region Properties

        /// <summary>
        ///     Gets the new options.
        /// </summary>
        public List<FileDeclarationOption> NewOptions { get; private set; }

        /// <summary>
        ///     Gets the modified options.
        /// </summary>
        public List<FileDeclarationOption> ModifiedOptions { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether this instance has any changes.
        /// </summary>
        public bool HasChanges { get { return NewOptions.Count > 0 || ModifiedOptions.Count > 0; } }

        #endregion

        /// <summary>
        /// This is used to script expressions so that option values are compared by their SQL text.
        /// </summary>
        private readonly ISqlGenerator m_sqlGenerator;

        public FileDeclarationOptionsHandler(ISqlGenerator sqlGenerator)
        {
            NewOptions = new List<FileDeclarationOption>();
            ModifiedOptions = new List<FileDeclarationOption>();
            m_sqlGenerator = sqlGenerator;
        }

        #region IValuesHandler<FileDeclarationOptionKind,FileDeclarationOption> Members

        /// <summary>
        /// Gets the key of the specified value that will be used to perform SELECT statements.
        /// </summary>
        /// <param name="value">The value that is the base for calculation of key.</param>
        /// <returns></returns>
        public FileDeclarationOptionKind GetKey(ValueEntry<FileDeclarationOption> value)
        {
            // Option kind is the key, so each kind is expected at most once in a declaration;
            // after the first, repeats of a kind are not matched.
            return value.Entry.OptionKind;
        }

        /// <summary>
        /// Gets the matching value, or null when nothing found.
        /// </summary>
        /// <param name="searchedValue">The searched value.</param>
        /// <param name="values">The values being searched.</param>
        public FileDeclarationOption GetMatchingValue(IList<ValueEntry<FileDeclarationOption>> values, ValueEntry<FileDeclarationOption> searchedValue)
        {
            // The first option of the same kind is taken as the match.
            return values.Where(v => v.Entry.OptionKind == searchedValue.Entry.OptionKind).Select(v => v.Entry).FirstOrDefault();
        }
        
        /// <summary>
        /// Determines whether the value has been changed (the keys are already matched at this stage).
        /// </summary>
        /// <param name="oldValue">old file declaration option.</param>
        /// <param name="newValue">new file declaration option.</param>
        /// <returns>true, if the values are considered different.</returns>
        public bool IsValueChanged(FileDeclarationOption oldValue, FileDeclarationOption newValue)
        {
            // Options are compared only for FILENAME, FILEGROWTH, MAXSIZE and SIZE; any other
            // kind, NAME included, never counts as changed.
            if (oldValue.OptionKind == FileDeclarationOptionKind.FileName)
                return !BaseExpression.ValuesEqual(m_sqlGenerator, ((FileNameFileDeclarationOption)oldValue).OSFileName, ((FileNameFileDeclarationOption)newValue).OSFileName);

            if (oldValue.OptionKind == FileDeclarationOptionKind.FileGrowth)
                return !ValuesEqual(m_sqlGenerator, (FileGrowthFileDeclarationOption)oldValue, (FileGrowthFileDeclarationOption)newValue);

            if (oldValue.OptionKind == FileDeclarationOptionKind.MaxSize)
                return !ValuesEqual(m_sqlGenerator, (MaxSizeFileDeclarationOption)oldValue, (MaxSizeFileDeclarationOption)newValue);

            if (oldValue.OptionKind == FileDeclarationOptionKind.Size)
                return !ValuesEqual(m_sqlGenerator, (SizeFileDeclarationOption)oldValue, (SizeFileDeclarationOption)newValue);

            // Other kinds return false, and so a change in them never produces an ALTER.
            return false;
        }
        
        /// <summary>
        ///     Adds a new vlaue to appropriate collection.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public void AddNewValue(FileDeclarationOption newValue)
        {
            // A new option alone marks the declaration as changed through HasChanges.
            NewOptions.Add(newValue);
        }

        /// <summary>
        ///     Adds a value change to appropriate collection.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public void AddValueChange(FileDeclarationOption oldValue, FileDeclarationOption newValue)
        {
            // Only the new form is kept, since the ALTER restates the option with its new value.
            ModifiedOptions.Add(newValue);
        }

        /// <summary>
        ///     Adds value to drop.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        public void AddDropValues(FileDeclarationOption oldValue)
        {
            //not supported
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Determines whether the specified size1 is equal.
        /// </summary>
        /// <param name="size1">First growth declaration.</param>
        /// <param name="size2">Other growth declaration.</param>
        /// <returns></returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, FileGrowthFileDeclarationOption size1, FileGrowthFileDeclarationOption size2)
        {
            // The units are checked before the amount, so 1024 KB and 1 MB are treated as
            // different values.
            if (size1.Units != size2.Units)
                return false;
            return BaseExpression.ValuesEqual(sqlGenerator, size1.GrowthIncrement, size2.GrowthIncrement);
        }

        /// <summary>
        ///     Determines whether the specified size1 is equal.
        /// </summary>
        /// <param name="size1">First size declaration.</param>
        /// <param name="size2">Other size declaration.</param>
        /// <returns></returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, SizeFileDeclarationOption size1, SizeFileDeclarationOption size2)
        {
            if (size1.Units != size2.Units)
                return false;
            return BaseExpression.ValuesEqual(sqlGenerator, size1.Size, size2.Size);
        }

        /// <summary>
        ///     Determines whether the specified size1 is equal.
        /// </summary>
        /// <param name="size1">First max size declaration.</param>
        /// <param name="size2">Other max size declaration.</param>
        /// <returns></returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, MaxSizeFileDeclarationOption size1, MaxSizeFileDeclarationOption size2)
        {
            if (size1.Units != size2.Units)
                return false;

            // UNLIMITED is compared on its own because an unlimited MAXSIZE may carry no size
            // expression.
            if (size1.Unlimited != size2.Unlimited)
                return false;

            return BaseExpression.ValuesEqual(sqlGenerator, size1.MaxSize, size2.MaxSize);
        }

        #endregion
    }
}
