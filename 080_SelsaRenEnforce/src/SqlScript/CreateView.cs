namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE or ALTER VIEW statement.
    /// </summary>
    public sealed class CreateView : CreateModuleStatement
    {
        public CreateView(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "view";
    }
}
