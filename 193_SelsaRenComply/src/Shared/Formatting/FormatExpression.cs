/*
 * Parses a braced placeholder such as {Date:d} into a member path and an optional format, then
 * evaluates it against an object with DataBinder.Eval. Input without both braces is kept as given
 * and flagged, so Eval throws FormatException for it.
 */
using System.Web;
using System.Web.UI;

namespace SelsaRen.Comply.Shared.Formatting
{
    public class FormatExpression : ITextExpression
    {
        private bool _invalidExpression;

        public FormatExpression(string expression)
        {
            if (!expression.StartsWith("{") || !expression.EndsWith("}"))
            {
                _invalidExpression = true;
                Expression = expression;
                return;
            }

            string trimmed = expression.Substring(1, expression.Length - 2);

            // Splits at the first colon, so {Date:yyyy:MM} gives Expression Date and Format
            // yyyy:MM; without a colon Format stays null.
            int commaIndex = trimmed.IndexOf(':');
            if (commaIndex == -1)
            {
                Expression = trimmed;
            }
            else
            {
                Expression = trimmed.Substring(0, commaIndex);
                Format = trimmed.Substring(commaIndex + 1);
            }
        }

        /// <summary>
        /// Represents the left-hand field assignment of the expression
        /// </summary>
        public string Expression { get; private set; }

        /// <summary>
        /// Represents the right-hand format string assignment of the expression
        /// </summary>
        public string Format { get; private set; }

        public string Eval(object o)
        {
            if (_invalidExpression)
            {
                throw new System.FormatException("Invalid expression");
            }

            try
            {
                if (string.IsNullOrEmpty(Format))
                {
                    // A null result becomes an empty string instead of failing on ToString.
                    return (DataBinder.Eval(o, Expression) ?? string.Empty).ToString();
                }

                return (DataBinder.Eval(o, Expression, "{0:" + Format + "}") ?? string.Empty).ToString();
            }
            catch (HttpException)
            {
                // DataBinder.Eval reports a missing member as HttpException; here it surfaces as a
                // FormatException without the original message.
                throw new System.FormatException();
            }
        }
    }
}
