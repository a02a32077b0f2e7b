/*
 * Names the activation states, each bound to a fixed integer value.
 */
namespace SelsaRen.Common.Activation
{
    public enum ActivationState
    {
        ExtendedEvaluation = 20081012,
        EvaluationEnded = 20081011,
        Evaluation = 20081010,
        Activated=20081013
    }
}
