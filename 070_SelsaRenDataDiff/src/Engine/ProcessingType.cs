using System.Reflection;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// This enumeration specifies the type of execution.
    /// </summary>
    [Obfuscation(Exclude= true, ApplyToMembers = true)]
    public enum ProcessingType
    {
		/// <summary>
		/// Nothing do to for this script
		/// </summary>
		None,
        
		/// <summary>
        /// Internal execution
        /// </summary>
        Internal,
        
		/// <summary>
		/// External execution
		/// </summary>
		External
    }
}
