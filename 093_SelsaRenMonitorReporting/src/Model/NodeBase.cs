using System;
using SelsaRen.Monitor.Reporting.InputOutput;
using Telerik.Reporting;

namespace SelsaRen.Monitor.Reporting.Model
{
    /// <summary>
    /// Base class for all config elements
    /// </summary>
    public abstract class NodeBase
    {
        /// <summary>
        /// Validates the node to make sure all required info is supplied
        /// </summary>
        public abstract void Validate();

        /// <summary>
        /// Computes the output into the provided report item
        /// </summary>
        /// <param name="context">Report generation context</param>
        /// <returns></returns>
        public virtual ReportItem Compute(GeneratingContext context, string format)
        {
            // Node types that produce no output, such as ReportNode and ColumnNode, leave this
            // default and throw if computed.
            throw new NotSupportedException();
        }
    }
}
