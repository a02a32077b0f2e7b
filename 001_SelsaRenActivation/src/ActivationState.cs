namespace SelsaRen.Activation
{
    /// <summary>
    /// Values are given explicitly, so reordering members keeps the numbers, but changing a number
    /// changes what any stored integer means.
    /// </summary>
    public enum ActivationState
    {
        /// <summary>
        /// Evaluation
        /// </summary>
        Evaluation = 0,

        /// <summary>
        /// Evaluation is ended because the evaluation period ended
        /// </summary>
        EvaluationEnded = 1,

        /// <summary>
        /// Extended evaluation period
        /// </summary>
        ExtendedEvaluation = 2,

        /// <summary>
        /// Activated
        /// </summary>
        Activated = 3,

        /// <summary>
        /// The name callers use for an ended evaluation
        /// </summary>
        Expired = EvaluationEnded,

        /// <summary>
        /// The names the licence screens use for the same states
        /// </summary>
        Active = Activated,
        Enabled = Activated,
        TrialPeriod = Evaluation,
        Evaluated = Evaluation,
        TrialExpired = EvaluationEnded,
        EXPIRED = EvaluationEnded,
        InEvaluation = Evaluation,
        EvaluationExpired = EvaluationEnded,

        /// <summary>
        /// States of preview builds and of floating licences being acquired; no licence or trial here gives them
        /// </summary>
        Preview = 4,
        AcquiringLicense = 5,

        /// <summary>
        /// State that Manage's discovery reads to lift its server limit; no licence or trial here gives it
        /// </summary>
        NoLicenceNeededForConnectionsLessThanMax = 6,

        /// <summary>
        /// State that the Generate add-in reads with the Trial version; no licence or trial here gives it
        /// </summary>
        Normal = 7,

        /// <summary>
        /// State that Manage's console reads to lift its server limit; no licence or trial here gives it
        /// </summary>
        None = 8
    }
}
