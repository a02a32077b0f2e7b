using SelsaRen.Activation;
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Chooses between two modes. The string constructor asks for activation, and the other two
    /// only check.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Represents the message to check if product is activated
    /// </summary>
    public class CommCheckActivation : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommCheckActivation"/> class.
        /// </summary>
        public CommCheckActivation()
        {
            // keep it
            PerfomActivation = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommCheckActivation"/> class.
        /// </summary>
        /// <param name="activationData">The activation data.</param>
        public CommCheckActivation(string activationData)
        {
            // Activation is requested only when activation data is supplied.
            PerfomActivation = true;
            ActivationData = activationData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommCheckActivation"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        public CommCheckActivation(ActivationInfo info)
        {
            // Carries existing activation info for a status check. No activation is performed.
            PerfomActivation = false;
            Info = info;
        }

        /// <summary>
        /// Gets or sets the activation data. It can be a serial number or activation ID 
        /// </summary>
        /// <value>The activation data.</value>
        public string ActivationData { get; set; }

        /// <summary>
        /// Gets or sets the info.
        /// </summary>
        /// <value>The info.</value>
        public ActivationInfo Info { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to perform the activation of product.
        /// </summary>
        /// <value><c>true</c> if [perfom activation]; otherwise, <c>false</c>.</value>
        public bool PerfomActivation { get; set; }
    }
}
