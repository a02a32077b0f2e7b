/*
 * Text expression that ignores its argument and returns fixed text with doubled braces unescaped,
 * so "{{a}}" evaluates to "{a}".
 */
using System;

namespace SelsaRen.Comply.Shared.Formatting
{
    public class LiteralFormat : ITextExpression
    {
        public LiteralFormat(string literalText)
        {
            LiteralText = literalText;
        }
        public string LiteralText
        {
            get; private set;
        }
        public string Eval(object o)
        {
            var result = LiteralText.Replace("{{", "{").Replace("}}", "}");
            return result;
        }   
    }
}
