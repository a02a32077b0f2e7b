/*
 * Holds a single settable string, HardwareId, with no validation or defaults.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Activation
{
    public class ActivationModel
    {
        public string HardwareId { get; set; }
    }
}
