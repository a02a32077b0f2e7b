/*
 * Classifies a SQL search condition or expression node and answers lint-style questions about it
 * by matching text patterns on its normalized source. ExpressionKind is derived from the predicate
 * text, and ConditionedColumn, LikeConstant and HasNotIn build on that kind; HasNotIn also walks
 * the Expressions children recursively. Results are recomputed on every read.
 */
using System;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public partial class Expression : StatementsPart
    {
        public QueriedColumn ConditionedColumn {
            get {
                return LazyLoadedConditionedColumn();
            }
        }


        /// <summary>
        /// Text of the first constant found under any predicate, which LikeConstant returns as the
        /// LIKE pattern.
        /// </summary>
        string const_value {
            get {
                return Stick.Text(".//predicate//constant");
            }
        }


        public bool ContainsDistinct {
            get {
                return Stick.Text(".//qualified_function").ContainsIgnoreCase("distinct");
            }
        }


        public ExpressionKind ExpressionKind {
            get {
                return LazyLoadedExpressionKind();
            }
        }


        /// <summary>
        /// Spaces are stripped first, so "col = NULL" becomes "col=NULL" and matches "=null";
        /// "!=null" and "&lt;&gt;null" are caught by "=null" and "&gt;null".
        /// </summary>
        public bool HasComparisonWithNull {
            get {
                return normalized.RemoveSpaces().ContainsIgnoreCase(
                  new string[] { "=null", "null=", "null!=", ">null", "<null", "null<", "null>" });
            }
        }


        public bool HasNotIn {
            get {
                return LazyLoadedHasNotIn();
            }
        }


        /// <summary>
        /// Scans the whole expression, nested subqueries included; the space or parenthesis on each
        /// side keeps names such as "order" from matching.
        /// </summary>
        public bool HasOR {
            get {
                return normalized.ContainsIgnoreCase(
                  new string[] { " or ", ")or ", " or(", ")or(" });
            }
        }


        public string LikeConstant {
            get {
                return (ExpressionKind == ExpressionKind.Like) ? const_value : null;
            }
        }


        string normalized {
            get {
                return Stick.Text().NormalizeSpaces();
            }
        }


        string normalized_predicate {
            get {
                return Stick.Text(".//predicate").NormalizeSpaces().ToLower();
            }
        }



        /// <summary>
        /// Only DML predicates of a comparison-like kind yield a column; EXISTS, NOT EXISTS and
        /// plain expressions have no single conditioned column, so they give null.
        /// </summary>
        private QueriedColumn LazyLoadedConditionedColumn() {
            if (!(Statement is DMLStatement))
                return null;
            if (normalized_predicate == "")
                return null;
            switch (ExpressionKind) {
                case ExpressionKind.Exists:
                case ExpressionKind.NotExists:
                case ExpressionKind.Common:
                    return null;
            }
            var pred_stick = Stick.SingleStick(".//predicate");
            if (pred_stick == null)
                return null;
            return new QueriedColumn(Statement as DMLStatement, pred_stick);
        }


        /// <summary>
        /// Order of tests matters: an aggregate function call wins over any predicate, and each NOT
        /// form is tested before its positive form because " not in " also contains " in ".
        /// Example: "a.id not in (1,2)" gives NotIn. EXISTS forms count only at the very start of
        /// the predicate, which is already lower-cased.
        /// </summary>
        private ExpressionKind LazyLoadedExpressionKind() {
            var func_name = Stick.Text(".//qualified_function/object_name").ToLower();
            if (func_name != "" && SQLScript.AggregateFunctions.ContainsIgnoreCase(func_name))
                return ExpressionKind.Aggregate;
            if (normalized_predicate == "")
                return ExpressionKind.Common;
            if (normalized_predicate.ContainsIgnoreCase(" not in "))
                return ExpressionKind.NotIn;
            if (normalized_predicate.ContainsIgnoreCase(" not in("))
                return ExpressionKind.NotIn;
            if (normalized_predicate.ContainsIgnoreCase(" in "))
                return ExpressionKind.In;
            if (normalized_predicate.ContainsIgnoreCase(" in("))
                return ExpressionKind.In;
            if (normalized_predicate.ContainsIgnoreCase(" not like "))
                return ExpressionKind.NotLike;
            if (normalized_predicate.ContainsIgnoreCase(" not like("))
                return ExpressionKind.NotLike;
            if (normalized_predicate.ContainsIgnoreCase(" like "))
                return ExpressionKind.Like;
            if (normalized_predicate.ContainsIgnoreCase(" like("))
                return ExpressionKind.Like;

            if (normalized_predicate.ContainsIgnoreCase(" not between "))
                return ExpressionKind.NotBetween;
            if (normalized_predicate.ContainsIgnoreCase(" between "))
                return ExpressionKind.Between;

            if (normalized_predicate.StartsWith("not exists "))
                return ExpressionKind.NotExists;
            if (normalized_predicate.StartsWith("not exists("))
                return ExpressionKind.NotExists;

            if (normalized_predicate.StartsWith("exists "))
                return ExpressionKind.Exists;
            if (normalized_predicate.StartsWith("exists("))
                return ExpressionKind.Exists;
            return ExpressionKind.Common;
        }


        /// <summary>
        /// Depth-first search that starts at this expression when parent is null; returns true at
        /// the first node of kind NotIn among the node and its nested Expressions.
        /// </summary>
        private bool LazyLoadedHasNotIn(Expression parent = null) {
            if ((parent ?? this).ExpressionKind == ExpressionKind.NotIn)
                return true;
            if (parent == null)
                parent = this;
            foreach (var expr in parent.Expressions)
                if (LazyLoadedHasNotIn(expr))
                    return true;
            return false;
        }

    }
}
