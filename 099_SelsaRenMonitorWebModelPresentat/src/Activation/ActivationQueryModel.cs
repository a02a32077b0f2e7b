/*
 * Pairs two settable strings, ActivationKey and ActivationCode, with no defaults or checks.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Activation
{
    public class ActivationQueryModel
    {
        public string ActivationKey { get; set; }

        public string ActivationCode { get; set; }
    }
}
