using System;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Represents an agent self test
    /// </summary>
    internal class AgentSelfTest : ExceptionHandler<Exception>
    {
        /// <summary>
        /// Delegate of self test event
        /// </summary>
        public delegate void SelfTestEventHandler(object sender, SelfTestEventArgs args);

        /// <summary>
        /// Configuration service
        /// </summary>
        private readonly IConfigurationService m_configurationService;
        /// <summary>
        /// Raises event when fault is detected
        /// </summary>
        public event SelfTestEventHandler Fault;

        /// <summary>
        /// Raises event when no error is detected
        /// </summary>
        public event EventHandler Ok;

        /// <summary>
        /// Create instance of self test
        /// </summary>
        /// <param name="configurationService">Configuration service</param>
        /// <param name="reconnectIntervalSec">Reconnect interval</param>
        public AgentSelfTest(IConfigurationService configurationService, double reconnectIntervalSec)
            : base(reconnectIntervalSec, false)
        {
            //set service
            this.m_configurationService = configurationService;
        }

        /// <summary>
        /// Perform self test
        /// </summary>
        /// <returns></returns>
        protected override async Task<bool> CheckExceptionAsync()
        {
            //get configuration status
            var agentConfigurationError = await this.m_configurationService.CheckConfigurationAsync();

            //if no problems
            if (agentConfigurationError == AgentConfigurationError.None)
            {
                //send ok status
                this.OnOk();
            }
            else
            {
                //send self test event
                this.OnFault(new SelfTestEventArgs(agentConfigurationError));
            }

            //return not ok
            return false;
        }

        /// <summary>
        /// Raises when no issues in agent configuration
        /// </summary>
        protected virtual void OnOk()
        {
            //raise event
            var ev = this.Ok;
            ev?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Self test fault event raiser
        /// </summary>
        /// <param name="args">Self test event args</param>
        protected virtual void OnFault(SelfTestEventArgs args)
        {
            //raise event
            var ev = this.Fault;
            ev?.Invoke(this, args); 
        }
    }
}
