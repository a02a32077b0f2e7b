namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// A parameter of a procedure or function, or a column of one of its result sets, as its page lists it.
    /// </summary>
    public class Param
    {
        public string Name { get; set; } = string.Empty;

        public string Type { get; set; } = string.Empty;

        public uint Length { get; set; }

        /// <summary>
        /// The id of the parameter's user type.
        /// </summary>
        public int Id { get; set; }

        public bool IsOutput { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
