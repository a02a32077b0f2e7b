using System;

namespace SelsaRen.UnitTest.Data.Generic
{
    /// <summary>
    /// BO that extends ExecResult by providing SQL-specific return codes
    /// </summary>
    /// <typeparam name="T">Type of <see cref="ExecResult{T}.Data"/></typeparam>
    public class SqlResult<T> : ExecResult<T>
    {
        /// <summary>
        /// Message is a text for the user, kept apart from Data.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Code identifying execution result state <br/>
        /// Zero by default
        /// <remarks>
        /// When <see cref="ExecResult{T}.Success"/> is False, Error code should be non-zero.
        /// </remarks>
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Takes arguments and passes them to <see cref="ExecResult{T}"/>
        /// </summary>
        /// <param name="errorCode">Identifies execution result state</param>
        /// <param name="data">User defined</param>
        public SqlResult(int errorCode, T data)
            : this (false, data, errorCode)
        {
        }

        /// <summary>
        /// Takes arguments and passes them to <see cref="ExecResult{T}"/>
        /// </summary>
        /// <param name="success">Execution success indicator</param>
        /// <param name="data">User defined</param>
        /// <param name="errorCode">Identifies execution result state</param>
        public SqlResult(bool success, T data, int errorCode = 0)
            : base(success, data)
        {
            // The code is stored as given; a successful result keeps the default of zero.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Takes arguments passes them to <see cref="ExecResult{T}"/>
        /// </summary>
        /// <param name="errorCode">Identifies execution result state</param>
        /// <param name="state">Enclosed state of execution state</param>
        /// <param name="data">User defined</param>
        public SqlResult(int errorCode, ExecResultState state, T data)
            : base(state, data)
        {
            // This overload keeps a Cancelled state, which the bool overloads cannot express.
            this.ErrorCode = errorCode;
        }
    }
}
