/*
 * Holds validation steps in insertion order and runs them all against one config list,
 * concatenating their errors. The caller's healingSteps list is passed to every step, so any
 * repairs the steps add build up in that one list.
 */
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation
{
    public class ValidationSet
    {
        private List<BaseValidationOperation> m_ValidationSteps;

        public ValidationSet()
        {
            m_ValidationSteps = new List<BaseValidationOperation>();
        }

        public void AddValidationStep(BaseValidationOperation step)
        {
            m_ValidationSteps.Add(step);
        }

        public List<ValidationError> ExecuteValidationSteps(List<AuditConfig> auditConfigs, List<InstallOpWrapper> healingSteps)
        {
            var errors = new List<ValidationError>();

            // A failing check does not stop later ones; every step runs.
            foreach (var step in m_ValidationSteps)
            {
                errors.AddRange(step.PerformValidation(auditConfigs, healingSteps));
            }

            return errors;
        }
    }
}
