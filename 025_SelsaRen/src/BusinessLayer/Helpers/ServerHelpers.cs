/*
 * Declares the ServerHelpers class, which has no members.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;

namespace SelsaRen.BusinessLayer.Helpers
{
    public class ServerHelpers
    {
    }
}
