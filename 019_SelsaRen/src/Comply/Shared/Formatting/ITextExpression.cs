/*
 * Evaluates an expression against a given object and returns the resulting text.
 */
namespace SelsaRen.Comply.Shared.Formatting
{
    public interface ITextExpression
    {
        string Eval(object o);
    }
}
