namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A CREATE or ALTER TRIGGER statement on a table or view.
    /// </summary>
    public sealed class CreateTrigger : CreateModuleStatement
    {
        public CreateTrigger(StatementBuilder builder) : base(builder) { }

        internal override string el_specific_part_name => "trigger";
    }
}
