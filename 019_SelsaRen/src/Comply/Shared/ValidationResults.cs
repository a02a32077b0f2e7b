using System.Collections.Generic;

namespace SelsaRen.Comply.Shared
{

    /// <summary>
    /// Class with all validation result
    /// </summary>
    public class ValidationResults
    {

        /// <summary>
        /// Initializes a new instance with an empty list of errors.
        /// </summary>
        public ValidationResults()
        {
            Errors = new List<string>();
        }

        public bool IsValid
        {
            get
            {
                // Valid only while Errors holds nothing; setting Errors to null makes this throw.
                return Errors.Count == 0;
            }
        }


        public List<string> Errors
        {
            get;
            set;
        }
        
    }
}
