using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Expressions
{
    /// <summary>
    /// Evaluates tags like "{Parameter}" to standard string format.
    /// Helpful to maintain a human-readable layer above the program's internal
    /// (.db, .sql) storage.
    /// <seealso cref="EvalString(string, Dictionary{string, object})"/>,
    /// <seealso cref="EvalValues(string, Dictionary{string, object})"/>,
    /// <seealso cref="EvalValue(string, Dictionary{string, object})"/>.
    /// </summary>
    public static class PlainTextParameterHandler
    {
        /// <summary>
        /// A null parameter or property value evaluates to an empty string.
        /// </summary>
        private static EvaluatedParameterEntry Evaluate(ParameterExpression expression,
            string parameterEntry, object evaluatedValue, int openingIndex, int closingIndex)
        {
            return new EvaluatedParameterEntry(evaluatedValue,
                evaluatedValue == null ? string.Empty : evaluatedValue.ToString());
        }

        /// <summary>
        /// Evaluates tags to standard string format
        /// </summary>
        /// <param name="src">Source string</param>
        /// <param name="parameters">Properties</param>
        /// <returns>Evaluated <paramref name="src"/> string</returns>
        public static string EvalString(string src, Dictionary<string, object> parameters)
        {
            ParameterExpression expression = new ParameterExpression(src, parameters);

            ExpressionHandler.Process(expression, Evaluate);
            return expression.EvaluatedString;
        }

        /// <summary>
        /// Evaluates for expression values
        /// </summary>
        /// <param name="src">Source string</param>
        /// <param name="parameters">Properties</param>
        public static List<object> EvalValues(string src, Dictionary<string, object> parameters)
        {
            ParameterExpression expression = new ParameterExpression(src, parameters);

            ExpressionHandler.Process(expression, Evaluate);
            //ignore evaluated source
            return expression.EvaluatedValues;
        }

        /// <summary>
        /// Evaluates single instance for expression value
        /// </summary>
        /// <param name="src">Source string</param>
        /// <param name="parameters">Properties</param>
        public static object EvalValue(string src, Dictionary<string, object> parameters)
        {
            ParameterExpression expression = new ParameterExpression(src, parameters);

            ExpressionHandler.Process(expression, Evaluate);

            // Exactly one tag is required; for example "{a} {b}" yields two values and throws.
            if (expression.EvaluatedValues.Count != 1)
            {
                throw new System.ApplicationException(
                    "A parameter expression with exactly one parameter entry is expected");
            }

            return expression.EvaluatedValues[0];
        }
    }
}
