/*
 * Builds a repository exception from validation failures, joining each error message onto its own
 * line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Validation;
using System.Linq;

namespace SelsaRen.Defrag.Shared.Data.Exceptions
{
    public class DataValidationException : RepositoryException
    {
        /// <summary>
        /// Messages "Name required" and "Age too low" give a two-line message; a null message
        /// becomes an empty line.
        /// </summary>
        public DataValidationException(IEnumerable<ValidationResult> results)
            : base(string.Join(Environment.NewLine, results.Select(r => r.ErrorMessage)))
        {
        }

        public DataValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public DataValidationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Flattens every entity's property errors first, giving one line per error.
        /// </summary>
        public DataValidationException(IEnumerable<DbEntityValidationResult> validationErrors)
            : base(string.Join(Environment.NewLine, validationErrors.SelectMany(e => e.ValidationErrors).Select(e => e.ErrorMessage)))
        {
        }
    }
}
