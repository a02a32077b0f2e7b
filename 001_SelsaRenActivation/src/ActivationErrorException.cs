/*
 * Exception that bundles what is known when the application is not activated: the manager
 * involved, the unlock code passed in and the server's activation response, plus the local time of
 * creation. The constructor only stores its arguments; each property returns one of them
 * unchanged, and null arguments stay null.
 */
using System;

namespace SelsaRen.Activation
{
    /// <summary>
    /// Application isn't activated
    /// </summary>
    public sealed class ActivationErrorException : Exception
    {
        private readonly SelsaRen.Activation.Classes.ActivationResponse activationResponse;
        private readonly ActivationManager activationManager;
        /// <summary>
        /// Taken from the local clock when the exception object is constructed, not when it is
        /// thrown or caught.
        /// </summary>
        private readonly DateTime errorTime = DateTime.Now;
        private readonly string unlockCode;

        /// <summary>
        /// Creates instance of ActivationErrorException
        /// </summary>
        public ActivationErrorException(ActivationManager activationManager,
                                        string unlockCode,
                                        Classes.ActivationResponse activationResponse)
        {
            this.activationManager = activationManager;
            this.unlockCode = unlockCode;
            this.activationResponse = activationResponse;
        }

        public SelsaRen.Activation.Classes.ActivationResponse Response
        {
            get { return activationResponse; }
        }

        public ActivationManager Manager
        {
            get { return activationManager; }
        }

        public DateTime ErrorTime
        {
            get { return errorTime; }
        }
        
        public string UnlockCode
        {
            get { return unlockCode; }
        }
    }
}
