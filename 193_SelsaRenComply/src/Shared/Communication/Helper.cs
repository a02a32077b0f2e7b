/*
 * Declares an internal class named Helper with no members in the shared communication namespace.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
    internal class Helper
    {
    }
}
