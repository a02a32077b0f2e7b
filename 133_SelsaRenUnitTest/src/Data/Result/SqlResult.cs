using SelsaRen.UnitTest.Data.Generic;

namespace SelsaRen.UnitTest.Data.Result
{
    /// <summary>
    /// Sql result that will contains a string which is used as message.
    /// </summary>
    public class SqlResult : SqlResult<string>
    {
        public enum ErrorCodes
        {
            UnknownError = 1,
            TestListIsEmpty = 201,
            TestMustBelongToSameDatabase = 202,
            UnableToMergeXmlOutput = 203
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="T:SqlResult" /> class with given data.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="success">Indicator of success.</param>
        /// <param name="message">Message.</param>
        protected SqlResult(int errorCode, bool success, string message) : base(success, message, errorCode)
        {
            // Sets Message again after the base call, so the message passed in is the one stored.
            Message = message;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="T:SqlResult" /> class with given data.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="message">Message.</param>
        public SqlResult(int errorCode, string message) : this(errorCode, false, message)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="T:SqlResult" /> class with given data.
        /// </summary>
        /// <param name="success">Indicator of success.</param>
        /// <param name="message">Message.</param>
        public SqlResult(bool success, string message) : this(1, success, message)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="T:SqlResult" /> class with given data.
        /// </summary>
        /// <param name="success">Indicator of success.</param>
        /// <param name="message">Message.</param>
        public SqlResult(ExecResultState success, string message) : base(1, success, message)
        {
        }

    }
}
