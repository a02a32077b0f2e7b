/*
 * An option type adding nothing to OptionBase beyond an internal constructor.
 */
namespace SelsaRen.Enforce.Engine.Model
{
    public class VisualStyleOption : OptionBase
    {
        internal VisualStyleOption() { }
    }
}
