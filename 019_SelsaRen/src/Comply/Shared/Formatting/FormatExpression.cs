/*
 * Parses a braced expression such as {Price:0.00} into a data-binding path and an optional format,
 * then evaluates it against an object with DataBinder. Text without both braces is kept as the
 * expression rather than rejected, so the error shows only when Eval is called.
 */
using System;
using System.Web;
using System.Web.UI;

namespace SelsaRen.Comply.Shared.Formatting
{
    public class FormatExpression : ITextExpression
    {
        private bool _invalidExpression = false;

        public FormatExpression(string expression)
        {
            if (!expression.StartsWith(@"{") || !expression.EndsWith(@"}"))
            {
                _invalidExpression = true;
                Expression = expression;
                return;
            }

            var s = expression.Substring(1, expression.Length - 2); //remove { and }
            
            // Only the first colon splits: for {Price:0.00:x} the path is Price and the format is
            // 0.00:x.
            var colonPos = s.IndexOf(':');
            if (colonPos < 0)
            {
                Expression = s;
                return;
            }

            Expression = s.Substring(0, colonPos);
            Format = s.Substring(colonPos + 1);
        }

        public string Expression { get; private set; }

        public string Format { get; private set; }

        public string Eval(object o)
        {
            if (_invalidExpression) throw new FormatException("Invalid expression");

            try
            {
                // A null result becomes an empty string, and an empty format such as {Name:} uses
                // the unformatted overload.
                return (string.IsNullOrEmpty(Format)) ?
                    (DataBinder.Eval(o, Expression) ?? string.Empty).ToString() :
                    ((DataBinder.Eval(o, Expression, @"{0:" + Format + "}")) ?? string.Empty).ToString();
            }
            catch (HttpException)
            {
                // Binding errors are rethrown as FormatException without the original message.
                throw new FormatException();
            }
        }
    }
}
