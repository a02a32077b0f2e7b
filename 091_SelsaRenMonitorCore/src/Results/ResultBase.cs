using System;
using SelsaRen.Monitor.Core.Measurements;

namespace SelsaRen.Monitor.Core.Results
{
    /// <summary>
    /// Base for one measured result. Cumulative and change handling default to doing nothing.
    /// </summary>
    public abstract class ResultBase
    {
        public MeasurementConfig Config { get; set; }

        public virtual Guid Id { get; set; }

        public DateTimeOffset MeasuredAt { get; set; }

        public virtual bool CalculateChanged(ResultBase result)
        {
            return false;
        }

        /// <summary>
        /// Returns false when no usable value can be made from this sample. The default keeps the
        /// raw value.
        /// </summary>
        public virtual bool CalculateCumulative(ResultBase result, bool isPerSecond)
        {
            return true;
        }

        /// <summary>
        /// Returns whether alert can be issued.
        /// 
        /// Default implementation returns true
        /// </summary>
        public virtual bool CanAlert()
        {
            return true;
        }

        /// <summary>
        /// Generates alert description for this result.
        /// 
        /// If different description is needed, override this method.
        /// 
        /// Returns null if no custom description is needed
        /// </summary>
        public virtual string GenerateDescription()
        {
            return null;
        }
    }
}
