using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers
{
    /// <summary>
    ///     Provides mechanism to populate list of columns for a table.
    /// </summary>
    internal abstract class BaseColumnsHandler : IValuesHandler<string, ColumnDefinition>
    {
        #region Fields

        /// <summary>
        ///     Evaluated related column, with the new constraints associated, if any.
        /// </summary>
        protected ColumnDefinition m_evaluatedColumnValue;

        private readonly ISqlGenerator m_sqlGenerator;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets a value indicating whether not alterable properties should be compared (DEFINITION_EQUALS will not be compared if true).
        /// </summary>
        public abstract bool CompareNotAlterableProperties { get; }

        #endregion

        public abstract void AddNewValue(ColumnDefinition newValue);
        public abstract void AddValueChange(ColumnDefinition oldValue, ColumnDefinition newValue);
        public abstract void AddDropValues(ColumnDefinition oldValue);

        /// <summary>
        ///     Collection of constraints to be added.
        /// </summary>
        protected readonly List<ConstraintDefinition> m_constraintsToAdd = new List<ConstraintDefinition>();
        
        /// <summary>
        ///     Collection of constraints to be dropped.
        /// </summary>
        protected readonly List<ConstraintDefinition> m_constraintsToDrop = new List<ConstraintDefinition>();

        #region Constructors

        protected BaseColumnsHandler(ISqlGenerator sqlGenerator)
        {
            m_sqlGenerator = sqlGenerator;
        }

        #endregion

        #region IValuesHandler<string,ColumnDefinition> Members

        /// <summary>
        ///     Gets the key of the specified value that will be used to perform SELECT statements.
        /// </summary>
        /// <param name="value">The value that is the base for calculation of key.</param>
        /// <returns></returns>
        public string GetKey(ValueEntry<ColumnDefinition> value)
        {
            // Columns match by their raw identifier text, so the comparison is case-sensitive and
            // a renamed column appears as a drop plus an add.
            return value.Entry.ColumnIdentifier.Value;
        }

        /// <summary>
        ///     Gets the matching value, or null when nothing found.
        /// </summary>
        /// <param name="searchedValue">The searched value.</param>
        /// <param name="values">The values being searched.</param>
        public ColumnDefinition GetMatchingValue(IList<ValueEntry<ColumnDefinition>> values,
            ValueEntry<ColumnDefinition> searchedValue)
        {
            string searchedKey = GetKey(searchedValue);
            return values.Where(v => GetKey(v).Equals(searchedKey)).Select(v => v.Entry).FirstOrDefault();
        }

        /// <summary>
        ///     Determines whether the value has been changed (the keys are already matched at this stage).
        /// </summary>
        /// <param name="oldValue">Old column.</param>
        /// <param name="newValue">New column.</param>
        /// <returns>true, if the values are considered different.</returns>
        public bool IsValueChanged(ColumnDefinition oldValue, ColumnDefinition newValue)
        {
            // Both lists are cleared here because the handler is reused for each column pair, and
            // leftover entries would otherwise pass into the next column's result.
            m_constraintsToAdd.Clear();
            m_constraintsToDrop.Clear();

            // EvalColumn gives null when nothing alterable changed, and that null is part of the
            // result below.
            m_evaluatedColumnValue = EvalColumn(m_sqlGenerator, oldValue, newValue);
            CreateTableExpression.AppendConstraintsChanges(m_sqlGenerator, oldValue, oldValue.Constraints, newValue.Constraints, m_constraintsToDrop, m_constraintsToAdd);

            // This must run after AppendConstraintsChanges because it appends default constraint
            // changes to the same lists.
            ProcessDefaultConstraintChange(m_sqlGenerator, oldValue, newValue);

            // Constraint additions or drops, a column delta or a default change flag a change here.
            return m_evaluatedColumnValue != null || m_constraintsToAdd.Count > 0 || m_constraintsToDrop.Count > 0 ||
                   !BaseExpression.ValuesEqual(m_sqlGenerator, oldValue.DefaultConstraint, newValue.DefaultConstraint);
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Evaluates the column definition, looking for something new in the new column.
        /// </summary>
        /// <param name="sqlGenerator">Sql generator</param>
        /// <param name="oldColumn">The old column.</param>
        /// <param name="newColumn">The new column.</param>
        /// <returns></returns>
        private ColumnDefinition EvalColumn(ISqlGenerator sqlGenerator, ColumnDefinition oldColumn, ColumnDefinition newColumn)
        {
            // The result keeps only the identifier plus the differing parts, and it is the delta
            // the derived handlers script from.
            var result = new ColumnDefinition() { ColumnIdentifier = newColumn.ColumnIdentifier };

            bool changed = false;
            if (!BaseExpression.ValuesEqual(sqlGenerator, oldColumn.DataType, newColumn.DataType))
            {
                result.DataType = newColumn.DataType;
                changed = true;
            }

            // A collation change also carries the data type, because a collated column is declared
            // with its type.
            if (!BaseExpression.ValuesEqual(oldColumn.Collation, newColumn.Collation, false))
            {
                result.DataType = newColumn.DataType;
                result.Collation = newColumn.Collation;
                changed = true;
            }

            // Computed expressions and defaults are compared only when the derived handler asks
            // for it.
            if (CompareNotAlterableProperties)
            {
                if (!BaseExpression.ValuesEqual(sqlGenerator, oldColumn.ComputedColumnExpression, newColumn.ComputedColumnExpression))
                {
                    result.ComputedColumnExpression = newColumn.ComputedColumnExpression;
                    changed = true;
                }

                if (!BaseExpression.ValuesEqual(sqlGenerator, oldColumn.DefaultConstraint, newColumn.DefaultConstraint))
                {
                    result.DefaultConstraint = newColumn.DefaultConstraint;
                    changed = true;
                }
            }

            if (!CreateTableExpression.ValuesEqual(sqlGenerator, oldColumn.IdentityOptions, newColumn.IdentityOptions))
            {
                // The identity options are copied into a new object instead of being shared with
                // the new column.
                result.IdentityOptions = newColumn.IdentityOptions == null ? null : new IdentityOptions
                {
                    IdentityIncrement = newColumn.IdentityOptions.IdentityIncrement,
                    IdentitySeed = newColumn.IdentityOptions.IdentitySeed,
                    IsIdentityNotForReplication = newColumn.IdentityOptions.IsIdentityNotForReplication
                };
                changed = true;
            }

            if (!BaseExpression.ValuesEqual(sqlGenerator, oldColumn.Index, newColumn.Index))
            {
                result.Index = newColumn.Index;
                changed = true;
            }

            if (oldColumn.IsPersisted != newColumn.IsPersisted)
            {
                result.IsPersisted = newColumn.IsPersisted;
                changed = true;
            }

            if (oldColumn.IsRowGuidCol != newColumn.IsRowGuidCol)
            {
                result.IsRowGuidCol = newColumn.IsRowGuidCol;
                changed = true;
            }

            // Sparse and FileStream indicators are stored in Storage Options.
            if (!BaseExpression.ValuesEqual(oldColumn.StorageOptions, newColumn.StorageOptions))
            {
                // A blank storage options object is set even when the new column has none, so a
                // removed SPARSE or FILESTREAM becomes an explicit reset.
                result.StorageOptions = new ColumnStorageOptions();
                if (newColumn.StorageOptions != null)
                {
                    result.StorageOptions.IsFileStream = newColumn.StorageOptions.IsFileStream;
                    result.StorageOptions.SparseOption = newColumn.StorageOptions.SparseOption;
                }

                changed = true;
            }

            var oldColumnNullable =
                    BaseExpression.SelectByType<ConstraintDefinition, NullableConstraintDefinition>(
                        oldColumn.Constraints);

            var newColumnNullable =
                    BaseExpression.SelectByType<ConstraintDefinition, NullableConstraintDefinition>(
                        newColumn.Constraints);

            // A nullability change also carries the data type, because NULL and NOT NULL are given
            // with the type when a column is altered.
            if (!ValuesEqual(oldColumnNullable, newColumnNullable))
            {
                result.DataType = newColumn.DataType;
                result.Constraints.Add(newColumnNullable);
                changed = true;
            }

            if (!changed)
                return null;

            return result;
        }

        /// <summary>
        ///     Compare old and new default constraints, and append the right type of change to appropriate column list.
        /// </summary>
        /// <param name="sqlGenerator">Sql Generator</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void ProcessDefaultConstraintChange(ISqlGenerator sqlGenerator, ColumnDefinition oldValue, ColumnDefinition newValue)
        {
            // Only a difference in default triggers the work below; when both are equal neither
            // list is touched.
            if (!BaseExpression.ValuesEqual(sqlGenerator, oldValue.DefaultConstraint, newValue.DefaultConstraint))
            {
                // Has old value, and doesn't have new or has another name - drop old one
                if (oldValue.DefaultConstraint != null)
                {
                    // A null result from CreateConstraintIfRequired means no separate constraint
                    // is needed, so nothing is queued to drop.
                    ConstraintDefinition oldDefaultConstraint = CreateTableExpression.CreateConstraintIfRequired(oldValue, oldValue.DefaultConstraint);
                    if (oldDefaultConstraint != null)
                        m_constraintsToDrop.Add(oldDefaultConstraint);
                }

                // Has new value, and doesn't have old or has another name - add new one
                if (newValue.DefaultConstraint != null)
                {
                    ConstraintDefinition newDefaultConstraint = CreateTableExpression.CreateConstraintIfRequired(newValue, newValue.DefaultConstraint);
                    if (newDefaultConstraint != null)
                        m_constraintsToAdd.Add(newDefaultConstraint);
                }
            }
        }

        /// <summary>
        ///     Determines whether the values are equal.
        /// </summary>
        /// <param name="value1">First nullable constraint.</param>
        /// <param name="value2">Other constraint.</param>
        /// <returns></returns>
        private static bool ValuesEqual(NullableConstraintDefinition value1, NullableConstraintDefinition value2)
        {
            // Null is equal only to null; a missing NULL or NOT NULL clause differs from an
            // explicit one.
            if (value1 == null || value2 == null)
                return value1 == value2;

            return value1.Nullable == value2.Nullable;
        }

        #endregion
    }
}
