using System.Collections.Generic;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// The errors found by a validation; valid when there are none.
    /// </summary>
    public class ValidationResults
    {
        public ValidationResults()
        {
            Errors = new List<string>();
        }

        public bool IsValid
        {
            get { return Errors.Count == 0; }
        }

        public List<string> Errors { get; set; }
    }
}
