/*
 * Reads embedded text resources and turns a SqlException into a SqlResult code. For errors with
 * the severity class and state set in the constants, it pulls out the assertion text that follows
 * "failed:".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data.SqlClient;
using SelsaRen.UnitTest.Data.Common;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Properties;

namespace SelsaRen.UnitTest.Utility
{
    public static class Utils
    {
        private const int TSQLT_EX_CLASS_NUM = 16;
        private const int TSQLT_EX_STATE_NUM = 10;
        private const string TSQLT_EX_FAILED_SUBSTR = "failed:";

        internal static string GetEmbeddedText(string partialResName)
        {
            return GetEmbeddedText(Assembly.GetAssembly(typeof(Utils)), partialResName);
        }

        public static string GetEmbeddedText(Assembly sourceAssembly, string partialResName)
        {
            // The resource name is "<namespace>.<partialResName>". A name that matches no resource
            // gives a null stream, which the StreamReader constructor rejects with
            // ArgumentNullException.
            var resName = string.Format("{0}.{1}", ResolveNamespace(sourceAssembly), partialResName);
            using (var stream = sourceAssembly.GetManifestResourceStream(resName))
            {
                using (var reader = new StreamReader(stream))
                {
                    var embeddedText = reader.ReadToEnd();

                    return embeddedText;
                }
            }
        }

        /// <summary>
        /// Number -2 is the SqlClient timeout, and -1, 2 and 53 are mapped to NotAvailable. Class
        /// 16 with state 10 gets its text from GetFailureMessage; every other error becomes a plain
        /// Failure carrying the exception message.
        /// </summary>
        internal static SqlResult ConvertToSqlResult(this SqlException ex)
        {
            if (ex.Number == -2)
            {
                return new SqlResult(SqlResultCode.Timeout, ex.Message);
            }
            if (ex.Number == -1 || ex.Number == 2 || ex.Number == 53)
            {
                return new SqlResult(SqlResultCode.NotAvailable, ex.Message);
            }

            if (ex.Class == TSQLT_EX_CLASS_NUM && ex.State == TSQLT_EX_STATE_NUM)
            {
                return new SqlResult(SqlResultCode.Failure, GetFailureMessage(ex));
            }

            return new SqlResult(SqlResultCode.Failure, ex.Message);
        }

        /// <summary>
        /// Uses the first manifest resource name to find the prefix. If that name starts with the
        /// assembly name, the assembly name is used; otherwise its first asmName.Length characters
        /// are, so assembly Foo.Bar with resource Baz.Qux.a.sql gives Baz.Qux.
        /// </summary>
        private static string ResolveNamespace(Assembly sourceAssembly)
        {
            var asmName = sourceAssembly.GetName().Name;
            var resName = sourceAssembly.GetManifestResourceNames().FirstOrDefault();

            if (string.IsNullOrEmpty(resName))
            {
                return asmName;
            }

            if (resName.StartsWith(asmName, StringComparison.InvariantCulture))
            {
                return asmName;
            }

            return resName.Substring(0, asmName.Length);
        }

        /// <summary>
        /// Needs at least two errors and reads the second one. The text after "failed:" is returned
        /// trimmed, so "... failed: Expected 1" gives "Expected 1"; without the marker, the whole
        /// message is returned.
        /// </summary>
        private static string GetFailureMessage(SqlException sqlException)
        {
            if (sqlException.Errors.Count < 2)
            {
                return Resources.Unknown_error;
            }

            var errMessage = sqlException.Errors[1].Message;
            var substrIdx = errMessage.IndexOf(TSQLT_EX_FAILED_SUBSTR);
            if (substrIdx < 0)
            {
                return errMessage;
            }

            return errMessage.Substring(substrIdx + TSQLT_EX_FAILED_SUBSTR.Length).Trim();
        }
    }
}
