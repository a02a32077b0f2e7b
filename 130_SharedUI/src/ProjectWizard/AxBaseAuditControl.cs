using DevExpress.XtraEditors;
using SharedUI;

namespace SelsaRen.Common.Shared
{
    /// <summary>
    /// Base of the trigger project wizard's steps: holds the project view model the step edits.
    /// </summary>
    public class AxBaseAuditControl : XtraUserControl
    {
        public BaseTriggerProjectViewModel Model { get; private set; }

        public void ControlInitialize(BaseTriggerProjectViewModel model)
        {
            Model = model;
        }
    }
}
