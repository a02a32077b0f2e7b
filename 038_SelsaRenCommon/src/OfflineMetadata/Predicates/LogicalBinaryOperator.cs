using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    /// <summary>
    /// Logical Binary operator predicate
    /// </summary>
    public class LogicalBinaryOperator : Predicate
    {
        #region Data For Evaluator
        /// <summary>
        /// representation of operator type
        /// </summary>
        private readonly LogicalOperation operation;
        /// <summary>
        /// Predicate operation
        /// </summary>
        internal LogicalOperation Operation => operation;

        /// <summary>
        /// List of logical predicates 
        /// </summary>
        private readonly List<Predicate> operands = new List<Predicate>();
        #endregion

        /// <summary>
        /// Constructor for logicla Binary expression
        /// </summary>
        /// <param name="operation">logical operator type</param>
        /// <param name="leftPredicate">left predicate</param>
        /// <param name="rightPredicate">right Predicate</param>
        public LogicalBinaryOperator(LogicalOperation operation, Predicate leftPredicate, Predicate rightPredicate)
        {
            this.operation = operation;
            operands.Add(leftPredicate);
            operands.Add(rightPredicate);
        }

        /// <summary>
        /// Constructor for logicla Binary expression
        /// </summary>
        /// <param name="operation">logical operator type</param>
        /// <param name="predicates">collection of predicates</param>
        public LogicalBinaryOperator(LogicalOperation operation, IEnumerable<Predicate> predicates)
        {
            // An empty operand set is rejected; the two-operand constructor does no such check,
            // and null operands fail only when evaluated.
            this.operation = operation;
            operands.AddRange(predicates);

            if (operands.Count == 0)
            {
                throw new ArgumentException(Properties.Resources.CantCreateOperationWithoutOperands);
            }
        }

        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            if (sourceRow == null)
                throw new ArgumentNullException(nameof(sourceRow), Properties.Resources.CouldntEvaluateOnNullRow);

            // Every operation other than And is treated as Or.
            if (operation == LogicalOperation.And)
            {
                // Short-circuits on the first false operand, so later predicates may never run.
                foreach (Predicate pred in operands)
                {
                    if (!pred.IsTrue(sourceRow))
                        return false;
                }
                return true;
            }
            
            // Short-circuits on the first true operand.
            foreach (Predicate pred in operands)
            {
                if (pred.IsTrue(sourceRow))
                    return true;
            }

            return false;
        }
    }
}
