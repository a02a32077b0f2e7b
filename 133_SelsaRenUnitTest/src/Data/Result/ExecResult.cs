using SelsaRen.UnitTest.Data.Generic;

namespace SelsaRen.UnitTest.Data.Result
{
    /// <summary>
    /// Default exec result.
    /// </summary>
    public class ExecResult : ExecResult<string>
    {
        /// <summary>
        /// Success common value.
        /// </summary>
        public static readonly ExecResult TRUE = new ExecResult(ExecResultState.Success, null);

        /// <summary>
        /// Cancellation common value.
        /// </summary>
        public static readonly ExecResult CANCELLED = new ExecResult(ExecResultState.Cancelled, null);

        /// <summary>
        /// Initialize a new instance of the <see cref="T:ExecResult" /> class.
        /// </summary>
        /// <param name="success">Indicator of success.</param>
        /// <param name="message">Message.</param>
        public ExecResult(bool success, string message) : base(success, message)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="T:ExecResult" /> class.
        /// </summary>
        /// <param name="success">Success state.</param>
        /// <param name="message">Message.</param>
        public ExecResult(ExecResultState success, string message) : base(success, message)
        {
        }

    }
}
