// Missing from the first commit: the licence state the command target asks before its menu commands, written from its callers; it reads 001's activation manager for the source-control product and gives only what that manager's state says.
using System.Reflection;
using SelsaRen.Activation;

namespace SelsaRen.SourceControl.Ssms
{
    internal static class ActivationManagerInstance
    {
        static ActivationState State
        {
            get { return SourceControl2014ActivationManager.Instance.State; }
        }

        public static bool IsProductActivated()
        {
            return State == ActivationState.Activated;
        }

        public static bool IsProductInAnyEvaluation()
        {
            return State == ActivationState.Evaluation || State == ActivationState.ExtendedEvaluation;
        }

        /// <summary>
        /// True for an ended evaluation and for every state that is neither activated nor in evaluation, so no other state passes the check.
        /// </summary>
        public static bool IsEvaluationExpired(Assembly assembly)
        {
            return !IsProductActivated() && !IsProductInAnyEvaluation();
        }
    }
}
