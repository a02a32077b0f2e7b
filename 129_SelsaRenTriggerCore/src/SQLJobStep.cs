/*
 * Wraps a JobStep and exposes only its Command text, which is read from the wrapped step on each
 * access.
 */
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Trigger.Core
{
    public class SQLJobStep
    {
        /// <summary>
        /// Stores the job step.
        /// </summary>
        private readonly JobStep jobStep;

        public SQLJobStep (JobStep jobStep)
        {
            this.jobStep = jobStep;
        }

        public string Command
        {
            get { return jobStep.Command; }
        }
    }
}
