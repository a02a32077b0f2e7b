/*
 * Represents one unit of script output: a single expression, or a pair of a first and a second
 * expression in which an EmptyExpression on one side makes the result one-sided. The main
 * expression supplies the name, dependencies and flags the result reports: the first expression
 * for single results and for drops, the second otherwise. GetStatements and
 * TryResolveAdditionalDependencies branch over the same five cases in the same order, so the kind
 * of result decides both the SQL produced and the dependency evaluation. CanBeUsedAsPair and Split
 * let a caller break an incompatible pair into two one-sided results.
 */
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql;
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    public class ParseResult
    {
        /// <summary>
        /// Set only when a pair's second side is empty, forcing the type to Drop; otherwise the
        /// type comes from the main expression.
        /// </summary>
        private StatementType? m_resultType;
        private readonly BaseExpression m_mainExpression;

        internal BaseExpression FirstExpression { get; private set; }
        internal BaseExpression SecondExpression { get; private set; }

        internal BaseExpression MainExpression
        {
            get { return m_mainExpression; }
        }

        public IEnumerable<IDependentExpression> Dependencies
        {
            get { return MainExpression != null ? MainExpression.Dependencies : new IDependentExpression[0]; }
        }

        public IEnumerable<IDependentExpression> Provided
        {
            get { return MainExpression != null ? MainExpression.Provided : new IDependentExpression[0]; }
        }

        public IObjectName Name
        {
            get { return MainExpression != null ? MainExpression.Name : null; }
        }

        /// <summary>
        /// Example: a pair with both sides present has no override and reports the second
        /// expression's statement type.
        /// </summary>
        internal StatementType StatementType
        {
            get { return m_resultType.HasValue ? m_resultType.Value : (MainExpression != null ? MainExpression.StatementType : StatementType.Unknown); }
            private set { m_resultType = value; }
        }

        internal Boolean AppendSemicolon
        {
            get { return MainExpression != null && MainExpression.AppendSemicolon; }
        }

        /// <summary>
        /// A single, non-converted result uses the expression's own flag. Once converted, a drop
        /// uses DropAllowsTransaction and every other case uses AlterAllowsTransaction. Example:
        /// first X with an empty second is a Drop, so X.DropAllowsTransaction decides.
        /// </summary>
        internal Boolean AllowsTransaction
        {
            get
            {
                if (MainExpression == null)
                    return false;

                if (ConvertToAlter == false)
                    return MainExpression.AllowsTransaction;

                if (StatementType == StatementType.Drop)
                    return MainExpression.DropAllowsTransaction;

                return MainExpression.AlterAllowsTransaction;

            }
        }

        internal Boolean ConvertToAlter { get; private set; }

        /// <summary>
        /// Single-expression form: SecondExpression stays null, and convertToAlter selects between
        /// the two single-expression branches of GetStatements.
        /// </summary>
        internal ParseResult(BaseExpression firstExpression, Boolean convertToAlter = false)
        {
            if (firstExpression == null)
                throw new ArgumentNullException("firstExpression", Resources.Expresion_can_not_be_null);

            FirstExpression = firstExpression;
            ConvertToAlter = convertToAlter;
            m_mainExpression = FirstExpression;
            
        }

        /// <summary>
        /// The paired form always sets ConvertToAlter, so GetStatements and
        /// TryResolveAdditionalDependencies choose among the pair branches. An EmptyExpression on
        /// the first side keeps the second as main expression, with its own statement type.
        /// </summary>
        internal ParseResult(BaseExpression firstExpression, BaseExpression secondExpression)
        {
            if (firstExpression == null)
                throw new ArgumentNullException("firstExpression", Resources.Expresion_can_not_be_null);

            if (secondExpression == null)
                throw new ArgumentNullException("secondExpression", Resources.Expresion_can_not_be_null);

            FirstExpression = firstExpression;
            SecondExpression = secondExpression;
            if (SecondExpression is EmptyExpression)
            {
                m_mainExpression = firstExpression;
                StatementType = StatementType.Drop;
            }
            else
            {
                m_mainExpression = secondExpression;
            }
            
            ConvertToAlter = true;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ParseResult;

            if (other == null)
                return false;

            // ConvertToAlter is left out here and in GetHashCode.
            return StatementType == other.StatementType && MainExpression.Equals(other.MainExpression);
        }

        /// <summary>
        /// unchecked lets the multiplications wrap on overflow instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((StatementType.GetHashCode() * 121)^(MainExpression != null ? MainExpression.GetHashCode() : 0))*321;
            }
        }

        /// <summary>
        /// The cases run in this order: not converted, converted single, first empty, second empty,
        /// both present. In the last case the second expression builds its alter statements against
        /// the first.
        /// </summary>
        internal TSqlFragment[] GetStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            if (ConvertToAlter == false)
            {
                var sta1 = FirstExpression.GetAlterStatements(sqlGenerator, options, false);
                return EvalStatements(options, FirstExpression, sta1);
            }
            
            if (SecondExpression == null)
            {
                var sta1 = FirstExpression.GetAlterStatements(sqlGenerator, options, true);
                return EvalStatements(options, FirstExpression, sta1);
            }

            if (FirstExpression is EmptyExpression)
            {
                var sta1 = SecondExpression.GetAlterStatements(sqlGenerator, options, false);
                return EvalStatements(options, SecondExpression, sta1);
            }

            if (SecondExpression is EmptyExpression)
            {
                var sta1 = FirstExpression.GetDropStatements(sqlGenerator, options);
                return EvalStatements(options, FirstExpression, sta1);
            }

            var sta2 = SecondExpression.GetAlterStatements(sqlGenerator, FirstExpression, options);
            return EvalStatements(options, FirstExpression, sta2);
        }

        /// <summary>
        /// These methods edit the main expression object itself, not a copy held by this result.
        /// </summary>
        internal void AddDependency(DependentExpression dependentExpression)
        {
            m_mainExpression.AddDependency(dependentExpression);
        }

        internal void RemoveDependencyByName(IObjectName objectName)
        {
            m_mainExpression.RemoveDependencyByName(objectName);
        }

        internal void AddProvided(DependentExpression providedExpression)
        {
            m_mainExpression.AddProvided(providedExpression);
        }

        internal void RemoveProvidedByName(IObjectName objectName)
        {
            m_mainExpression.RemoveProvidedByName(objectName);
        }

        internal void ClearDependencies()
        {
            m_mainExpression.ClearDependencies();
        }

        /// <summary>
        /// With KeepOriginalFormating, any returned statement that is the source expression's own
        /// parsed statement, compared by reference, is swapped for a snippet of its original text,
        /// so untouched statements keep their formatting. The array is changed in place; a null or
        /// empty array comes back as null.
        /// </summary>
        private TSqlFragment[] EvalStatements(BuildOptions options, BaseExpression sourceExpression, TSqlFragment[] statements)
        {
            if (statements == null || statements.Length == 0)
                return null;

            if (options.KeepOriginalFormating)
            {
                ReplaceWithOriginalSourceForNotModifiedStatements(statements, sourceExpression);
            }
            
            return statements;
        }

        private void ReplaceWithOriginalSourceForNotModifiedStatements(TSqlFragment[] statements, BaseExpression sourceExpression)
        {
            for (var i = 0; i < statements.Length; i++)
            {
                if (ReferenceEquals(statements[i], sourceExpression.OriginalStatement))
                    statements[i] = new TSqlFragmentSnippet {Script = sourceExpression.OriginalScript};
            }
        }

        /// <summary>
        /// Follows the same case order as GetStatements and maps the cases to Create, Alter,
        /// Create, Drop and Alter; only the last case passes the first expression as the earlier
        /// state.
        /// </summary>
        internal void TryResolveAdditionalDependencies(INamesResolver resolver, ISqlGenerator sqlGenerator)
        {
            if (ConvertToAlter == false)
            {
                FirstExpression.EvalAdditionalDependencies(resolver, sqlGenerator, StatementType.Create, null);
                return;
            }

            if (SecondExpression == null)
            {
                FirstExpression.EvalAdditionalDependencies(resolver, sqlGenerator, StatementType.Alter, null);
                return;
            }

            if (FirstExpression is EmptyExpression)
            {
                SecondExpression.EvalAdditionalDependencies(resolver, sqlGenerator, StatementType.Create, null);
                return;
            }

            if (SecondExpression is EmptyExpression)
            {
                FirstExpression.EvalAdditionalDependencies(resolver, sqlGenerator, StatementType.Drop, null);
                return;
            }

            SecondExpression.EvalAdditionalDependencies(resolver, sqlGenerator, StatementType.Alter, FirstExpression);
        }

        /// <summary>
        /// Non-converted and one-sided results are always usable; a full pair asks the second
        /// expression whether it can be built from the first.
        /// </summary>
        internal bool CanBeUsedAsPair(ISqlGenerator sqlGenerator)
        {
            if (!ConvertToAlter 
                || FirstExpression == null 
                || SecondExpression == null 
                || FirstExpression is EmptyExpression 
                || SecondExpression is EmptyExpression)
            {
                return true;
            }

            return SecondExpression.CanBeUsedAsPair(sqlGenerator, FirstExpression);
        }

        /// <summary>
        /// Breaks a pair into a drop of the first expression and a one-sided result for the second,
        /// in that order; both use the paired form, so ConvertToAlter is true on each.
        /// </summary>
        internal ParseResult[] Split()
        {
            var p1 = new ParseResult(FirstExpression, new EmptyExpression());
            var p2 = new ParseResult(new EmptyExpression(), SecondExpression);

            return new[] {p1, p2};
        }
    }
}
