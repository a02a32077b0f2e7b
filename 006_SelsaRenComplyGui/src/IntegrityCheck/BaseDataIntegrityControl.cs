using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.IntegrityCheck
{
    /// <summary>
    /// Base class for Data Integrity 
    /// </summary>
    public class BaseDataIntegrityControl : BaseComplyControl<DataIntegrityViewModel>
    {
        /// <summary>
        /// Fixes the shared base control to DataIntegrityViewModel and adds no behavior of its own.
        /// </summary>
        public BaseDataIntegrityControl()
            : base()
        {

        }
    }
}
