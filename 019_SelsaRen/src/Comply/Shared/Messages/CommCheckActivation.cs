/*
 * Message for an activation check. The parameterless constructor and the ActivationInfo
 * constructor leave PerfomActivation false. The string constructor sets it true and stores the
 * activation data.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommCheckActivation : CommMessageBase
    {
        public CommCheckActivation()
            : base()
        {
            PerfomActivation = false;
        }

        public CommCheckActivation(string activationData)
            : base()
        {
            PerfomActivation = true;
            ActivationData = activationData;
        }

        public CommCheckActivation(SelsaRen.Activation.ActivationInfo info)
            : base()
        {
            PerfomActivation = false;
            Info = info;
        }

        /// <summary>
        /// Only the string constructor sets this true, and the setter can change it afterwards.
        /// </summary>
        public bool PerfomActivation { get; set; }
        public string ActivationData { get; set; }
        public SelsaRen.Activation.ActivationInfo Info { get; set; }
    }
}
