using System;

namespace SelsaRen.Common.Activation
{
    /// <summary>
    /// The activation server answered with an error.
    /// </summary>
    public sealed class ActivationErrorException : Exception
    {
        public ActivationErrorException(ActivationManager manager, string unlockCode, Activate.ActivationResponse response)
            : base(response.Reason)
        {
        }
    }
}
