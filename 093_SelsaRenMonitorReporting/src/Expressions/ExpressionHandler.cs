using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace SelsaRen.Monitor.Reporting.Expressions
{
    /// <summary>
    /// Values and TextReplacements run in parallel: the entry at index i names the SQL parameter
    /// that carries value i. TextReplacement is the single text written into the output.
    /// </summary>
    public struct EvaluatedParameterEntry
    {
        public EvaluatedParameterEntry(List<object> value, List<string> text,
            string singleStringForm)
            : this()
        {
            Values = value;
            TextReplacements = text;
            TextReplacement = singleStringForm;
        }

        public EvaluatedParameterEntry(object value, string text)
            : this()
        {
            Values = new List<object> { value };
            TextReplacements = new List<string> { text };
            TextReplacement = text;
        }

        public List<string> TextReplacements { get; set; }
        public string TextReplacement { get; set; }
        public List<object> Values { get; set; }
    }

    /// <summary>
    /// Provides a string formatting mechanism by evaluating template-like expressions enclosed in a pair of braces.
    /// This class simplifies ParameterExpression-related work since it takes care of source text processing.
    /// </summary>
    public static class ExpressionHandler
    {
        /// <summary>
        /// Evaluates a single expression entry found en-route the source expression.
        /// Output process is tracked by the caller so, in conclusion, no output is given by this method.
        /// </summary>
        /// <param name="expression">Caller <see cref="ParameterExpression"/> object</param>
        /// <param name="parameterEntry">Detected evaluable entry</param>
        /// <param name="evaluatedValue"><see cref="ParameterExpression"/> deduced value for the given parameter entry</param>
        /// <param name="openingIndex"><paramref name="parameterEntry"/> opening brace index, within the source expression</param>
        /// <param name="closingIndex"><paramref name="parameterEntry"/> closing brace index, within the source expression</param>
        public delegate EvaluatedParameterEntry ParameterHandler(ParameterExpression expression,
            string parameterEntry, object evaluatedValue, int openingIndex, int closingIndex);

        /// <summary>
        /// Evaluates all parameters found in a given parameter expression
        /// </summary>
        /// <param name="expression">Parameter expression</param>
        /// <param name="paramHandler">Parameter handler</param>
        public static void Process(ParameterExpression expression, ParameterHandler paramHandler)
        {
            // An empty or whitespace-only source is passed through unchanged, with no values
            // collected.
            if (string.IsNullOrWhiteSpace(expression.Source))
            {
                expression.NoChanges = true;
                return;
            }

            int openingIndex = expression.Source.IndexOf('{');

            if (openingIndex == -1)
            {
                // A '}' with no '{' anywhere is reported as unbalanced rather than treated as
                // literal text.
                if (expression.Source.IndexOf('}') != -1)
                {
                    throw new ApplicationException("Unbalanced '{' and '}'");
                }

                expression.NoChanges = true;
                return;
            }

            if (expression.RequireWhitespaceBeforeOpening)
            {
                CheckWhitespaceBeforeOpening(expression.Source, openingIndex);
            }

            //copy text preceding the first opening brace
            CopySubstring(expression.EvaluatedStringBuilder, expression.Source, 0, openingIndex);

            int closingIndex = -1; //pedantic initial value
            while (openingIndex != -1)
            {
                // The search starts at the opening brace, so a second '{' before this '}' lands
                // inside the entry text; there it is not rejected and reaches parameter lookup as
                // part of the name.
                closingIndex = expression.Source.IndexOf('}', openingIndex);

                if (closingIndex == -1)
                {
                    throw new ApplicationException("Unbalanced '{' and '}'");
                }

                if (expression.RequireWhitespaceAfterClosing)
                {
                    CheckWhitespaceAfterClosing(expression.Source, closingIndex);
                }

                string parameterEntry = GetParameter(expression.Source, openingIndex, closingIndex);

                object evaluatedValue = EvaluateParameterValue(parameterEntry, expression.Parameters);

                EvaluatedParameterEntry evaluatedEntry = paramHandler(
                    expression, parameterEntry, evaluatedValue, openingIndex, closingIndex);

                //'Entry' text layers come before the main expression text
                expression.EvaluatedStringBuilder.Append(evaluatedEntry.TextReplacement);

                foreach (string txt in evaluatedEntry.TextReplacements)
                {
                    expression.EntryTextReplacements.Add(txt);
                }

                //'Entry' value layers come before the main expression values
                foreach (object v in evaluatedEntry.Values)
                {
                    expression.EvaluatedValues.Add(v);
                }

                // When no further '{' exists openingIndex becomes -1, so the length passed below
                // is negative and nothing is copied; the trailing text is copied after the loop.
                openingIndex = expression.Source.IndexOf('{', closingIndex);

                if (expression.RequireWhitespaceBeforeOpening)
                {
                    CheckWhitespaceBeforeOpening(expression.Source, openingIndex);
                }

                CopySubstring(expression.EvaluatedStringBuilder,
                    expression.Source, closingIndex + 1,
                    openingIndex - closingIndex - 1); //copy text between this parameter and the next one
            }

            // closingIndex stays -1 only if the loop never ran, which the early return above
            // already rules out here.
            if (closingIndex != -1)
            {
                //copy text following the last closing brace
                CopySubstring(expression.EvaluatedStringBuilder, expression.Source, closingIndex + 1,
                    expression.Source.Length - closingIndex - 1);
            }
        }

        /// <summary>
        /// Checks if a whitespace precedes a given openning brace
        /// </summary>
        /// <param name="src">Source text</param>
        /// <param name="openingIndex">Openning brace index</param>
        private static void CheckWhitespaceBeforeOpening(string src, int openingIndex)
        {
            // A brace at index 0 needs no preceding whitespace, and -1 from a failed search is
            // skipped too.
            if (openingIndex >= 1 && !IsWhitespace(src[openingIndex - 1]))
            {
                throw new ApplicationException("Put whitespace before '{' and after '}'");
            }
        }

        /// <summary>
        /// Checks if a whitespace follows a given closing brace
        /// </summary>
        /// <param name="src">Source text</param>
        /// <param name="closingIndex">Closing brace index</param>
        private static void CheckWhitespaceAfterClosing(string src, int closingIndex)
        {
            // A brace that is the last character needs no following whitespace.
            if (closingIndex >= 0 && closingIndex < src.Length - 1 && !IsWhitespace(src[closingIndex + 1]))
            {
                throw new ApplicationException("Put whitespace before '{' and after '}'");
            }
        }

        /// <summary>
        /// Describes whitespace in this class context
        /// </summary>
        /// <param name="c">Charater to inspect</param>
        /// <returns>True if a given character is a whitespace</returns>
        private static bool IsWhitespace(char c)
        {
            // Only these four characters count, not the full Unicode whitespace set that
            // char.IsWhitespace would accept.
            return c == ' ' || c == '\n' || c == '\r' || c == '\t';
        }

        /// <summary>
        /// Copies given section of the specified text
        /// </summary>
        /// <param name="sb">String builder of the evaluated string</param>
        /// <param name="src">Source text</param>
        /// <param name="startInclusive">Start index of the section</param>
        /// <param name="len">Length of the section</param>
        private static void CopySubstring(StringBuilder sb, string src, int startInclusive, int len)
        {
            if (len <= 0)
            {
                return;
            }

            string subStr = src.Substring(startInclusive, len);
            // Literal text between tags may not contain braces, so "{a}}" is rejected here rather
            // than left as a stray '}'.
            if (subStr.IndexOf('{') != -1 || subStr.IndexOf('}') != -1)
            {
                throw new ApplicationException("Unbalanced '{' and '}'");
            }

            sb.Append(subStr);
        }

        private static string GetParameter(string src, int openingIndex, int closingIndex)
        {
            string parameterEntry = src.Substring(openingIndex + 1, closingIndex - openingIndex - 1);
            // Only plain spaces are rejected; tabs or newlines inside the braces pass on to the
            // parameter lookup.
            if (parameterEntry.StartsWith(" ") || parameterEntry.EndsWith(" "))
            {
                throw new ApplicationException("Whitespace in '{}' is not supported");
            }

            return parameterEntry;
        }

        /// <summary>
        /// Evaluates property value
        /// </summary>
        /// <param name="inst">Object for which is wanted evaluate its property</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Property value</returns>
        private static object EvaluateProperty(object inst, string propertyName)
        {
            string exMsg =
                "Property error in a parameter expression (the specified property is missing or inaccessible)[" + propertyName +
                "]";

            // Dictionaries are looked up by key, so a dictionary parameter exposes its entries as
            // "properties".
            var dictionary = inst as IDictionary<string, object>;
            if (dictionary != null)
            {
                if (!dictionary.ContainsKey(propertyName))
                {
                    throw new ApplicationException(exMsg);
                }

                return dictionary[propertyName];
            }

            PropertyInfo propertyInfo;
            try
            {
                propertyInfo = inst.GetType().GetProperty(propertyName,
                    BindingFlags.Instance | BindingFlags.Public);
            }
            catch (AmbiguousMatchException ex)
            {
                throw new ApplicationException(exMsg, ex);
            }

            if (propertyInfo == null)
            {
                throw new ApplicationException(exMsg);
            }

            try
            {
                object result = propertyInfo.GetValue(inst, null);
                return result;
            }
            catch (ArgumentException ex)
            {
                throw new ApplicationException(exMsg, ex);
            }
            catch (System.Reflection.TargetException ex)
            {
                throw new ApplicationException(exMsg, ex);
            }
            catch (MethodAccessException ex)
            {
                throw new ApplicationException(exMsg, ex);
            }
            catch (TargetInvocationException ex)
            {
                throw new ApplicationException(exMsg, ex);
            }
        }

        /// <summary>
        /// Executes function
        /// </summary>
        /// <param name="valueOrFunction">Function which will be executed</param>
        /// <returns>Function call result </returns>
        private static object LateEvaluate(object valueOrFunction)
        {
            // Parameters stored as Func<object> are invoked on every lookup, so each tag that uses
            // one calls it again.
            var fdel = valueOrFunction as Func<object>;
            if (fdel != null)
            {
                return fdel();
            }

            return valueOrFunction;
        }

        /// <summary>
        /// Evaluate expression value
        /// </summary>
        /// <param name="parameterEntry">Name of a parameter entry</param>
        /// <param name="parameters">Dictionary of parameters</param>
        /// <returns>Expression value</returns>
        private static object EvaluateParameterValue(string parameterEntry, Dictionary<string, object> parameters)
        {
            // A numeric literal with a decimal part such as "{5.5}" is returned whole before the
            // entry is split at the dot.
            double literalValue;
            if (parameterEntry.IndexOf('.') != -1 &&
                double.TryParse(parameterEntry, NumberStyles.Float, CultureInfo.InvariantCulture, out literalValue))
            {
                return literalValue;
            }
            // Only "name" or "name.property" are accepted; for example "server.Id.Name" splits
            // into three parts and is rejected.
            string[] pair = parameterEntry.Split('.');
            if (pair.Length != 1 && pair.Length != 2)
            {
                throw new ApplicationException(
                    "Property error in a parameter expression (the specified property is missing or inaccessible)");
            }

            string paramName = pair[0];
            double doubleValue;
            // A numeric entry such as "{5}" is returned as a double before the dictionary is
            // consulted, so a parameter named with a number can never be reached.
            if (double.TryParse(paramName, out doubleValue))
            {
                return doubleValue;
            }

            if (!parameters.ContainsKey(paramName))
            {
                throw new ApplicationException(
                    "A given parameter name is incorrect or is not supported[" + paramName + "]");
            }

            object evaluatedValue = LateEvaluate(parameters[paramName]);

            // Null from the base parameter is passed on to EvaluateProperty, whose reflection
            // lookup will fail on it.
            if (pair.Length == 2)
            {
                //may contain property references
                string propName = pair[1];
                evaluatedValue = EvaluateProperty(evaluatedValue, propName);
            }

            return evaluatedValue;
        }
    }
}
