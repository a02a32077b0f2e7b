/*
 * Defines the repository exception type and a Wrap helper that turns data-layer exceptions into
 * more specific repository exceptions, passing anything unrecognised through untouched.
 */
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Data.SqlClient;
using SelsaRen.Defrag.Shared.Properties;

namespace SelsaRen.Defrag.Shared.Data.Exceptions
{
	public class RepositoryException : EntityException
	{
		public RepositoryException()
		{
		}

		public RepositoryException(string message) : base(message)
		{
		}

		public RepositoryException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public static Exception Wrap(Exception ex)
		{
			// Checked first because RepositoryException derives from EntityException; without
			// this, an already-wrapped exception would be wrapped again by the EntityException
			// branch below.
			if (ex is RepositoryException)
				return ex;

			if (ex is DbUpdateException)
			{
				// Only SQL error 2601 reached through UpdateException is converted; any other
				// DbUpdateException falls out of this branch and is returned unchanged.
				if (ex.InnerException is UpdateException && ex.InnerException.InnerException is SqlException)
				{
					var sqlEx = (SqlException)ex.InnerException.InnerException;

					// https://docs.microsoft.com/en-us/sql/relational-databases/errors-events/mssqlserver-2601-database-engine-error
					if (sqlEx.Number == 2601)
						return new InsertDuplicateKeyRowException(Resources.DuplicateKeyRowInserted, ex);
				}
			}
			else if (ex is DbEntityValidationException)
			{
				var dbEx = (DbEntityValidationException)ex;
				// Flattens the errors of every invalid entity into one message, one error per
				// line.
				var result = dbEx.EntityValidationErrors
				                 .SelectMany(r => r.ValidationErrors)
				                 .Select(e => e.ErrorMessage);
				return new DataValidationException(string.Join(Environment.NewLine, result), dbEx);
			}
			else if (ex is EntityException)
			{
				// Null when the inner exception is not a SqlException, so the switch falls through
				// to the generic repository exception.
				var innerSqlException = ex.InnerException as SqlException;
				switch (innerSqlException?.Number)
				{
					case 2:
						return new RepositoryConnectionException(Resources.RepositoryConnectionUnavailable, ex);
				}

				return new RepositoryException(Resources.RepositoryErrorOccurred, ex);
			}

			return ex;
		}
	}
}
