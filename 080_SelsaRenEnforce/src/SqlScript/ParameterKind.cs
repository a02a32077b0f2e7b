namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// Input is zero; InputOutput covers parameters marked OUTPUT.
    /// </summary>
    public enum ParameterKind
    {
        /// <summary>
        /// Simple Paramater.  
        /// </summary>
        Input = 0,
        /// <summary>
        /// Used for Output.
        /// </summary>
        InputOutput
    }
}
