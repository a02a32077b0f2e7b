/*
 * Base for cursor statements; Name is the cursor_name node's text, and subclasses may override it.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class CursorBase : DMLStatement
    {
        protected CursorBase(StatementBuilder builder) : base(builder)
        {
        }

        public virtual string Name => Stick.Text(".//cursor_name");
    }
}
