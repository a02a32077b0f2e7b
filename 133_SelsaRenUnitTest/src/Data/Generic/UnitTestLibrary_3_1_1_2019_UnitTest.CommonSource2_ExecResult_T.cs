using System;

namespace SelsaRen.UnitTest.Data.Generic
{
    /// <summary>
    /// Represents a result from Execute operation
    /// </summary>
    /// <typeparam name="T">Type of <see cref="ExecResult{T}.Data"/></typeparam>
    public class ExecResult<T>
    {
        /// <summary>
        /// Indicates that Execution operation was successful
        /// </summary>
        public bool Success { get { return State == ExecResultState.Success; } }
        /// <summary>
        /// Indicates that Execution operation was a failure
        /// </summary>
        public bool Fail { get { return State == ExecResultState.Error; } }

        /// <summary>
        /// Execution result state
        /// </summary>
        public ExecResultState State { get; private set; }

        /// <summary>
        /// User defined data
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// Constructor for ExecResult. <br/>
        /// When <paramref name="success"/> equals True, <b>State</b> is set to <see cref="ExecResultState.Success"/> <br/>
        /// When <paramref name="success"/> equals False, <b>State</b> is set to <see cref="ExecResultState.Error"/> <br/>
        /// </summary>
        /// <param name="success">Execution success indicator</param>
        /// <param name="data">User defined</param>
        public ExecResult(bool success, T data)
        {
            // The bool form only yields Success or Error; Cancelled has to be passed through the
            // state constructor.
            State = success ? ExecResultState.Success : ExecResultState.Error;
            Data = data;
        }

        /// <summary>
        /// Constructor for ExecResult
        /// </summary>
        /// <param name="state">Enclosed state of execution state</param>
        /// <param name="data">User defined</param>
        public ExecResult(ExecResultState state, T data)
        {
            // The state is taken as given, so Success and Fail follow it exactly.
            State = state;
            Data = data;
        }
    }
}
