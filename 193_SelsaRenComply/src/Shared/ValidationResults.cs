using System.Collections.Generic;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Validation results class holds if specified condition was valid or not, and list of detailed information
    /// </summary>
    public class ValidationResults
    {
        /// <summary>
        /// Default constructor initializes error collection list
        /// </summary>
        public ValidationResults()
        {
            Errors = new List<string>();
        }

        /// <summary>
        /// Is validation results valid
        /// </summary>
        public bool IsValid
        {
            // Valid exactly when no errors were added. If Errors is set to null, this throws.
            get { return Errors.Count == 0; }
        }

        /// <summary>
        /// List of additional validation results
        /// </summary>
        public List<string> Errors { get; set; }
    }
}
