namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Generator options for the generator
    /// </summary>
    public class ScriptGeneratorOptions
    {
        /// <summary>
        /// Status if should script "IF NOT EXISTS" in the DDL line
        /// </summary>
        public bool IfNotExists { get; set; } = true;
        /// <summary>
        /// Status if should script "USE" in front of the DDL line for active the database context
        /// </summary>
        public bool IncludeDBContext { get; set; } = true;
        /// <summary>
        /// Status if to include dependancies for scripting
        /// </summary>
        public bool IncludeDependancies { get; set; } = true;
        /// <summary>
        /// Status if to include all child objects for scripting
        /// </summary>
        public bool IncludeChildObjects { get; set; } = false;
    }
}
