/*
 * A text expression turns any object into a string through Eval.
 */
namespace SelsaRen.Comply.Shared.Formatting
{
    public interface ITextExpression
    {
        string Eval(object o);
    }
}
