/*
 * Turns an exception into a modal dialog over the given owner window, choosing the dialog by the
 * exception's runtime type. Entity Framework errors and unrecognised errors show their own message
 * with trailing periods trimmed. A missing WCF endpoint leads to a check of the agent Windows
 * service: the user is offered a start if the service is stopped, or the agent connection form if
 * the service is absent. A service-start timeout shows a fixed resource text.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Windows.Forms;

using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.UI.Extensions;

namespace SelsaRen.Defrag.UI.Exceptions
{
    public static class ExceptionUIHandler
    {
        public static void HandleException(IWin32Window owner, Exception e)
        {
            if (e is System.Data.Entity.Core.EntityException)
            {
                // Occurs if there is problem with Repository databse
                RepositoryException.Wrap(e);
                MetroMessage.Warning(owner, e.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            else if (e is EndpointNotFoundException)
            {
                // Exception occurs when service is not installed, or it’s not running

                ServiceController controller = ServiceController.GetServices()
                    .FirstOrDefault(s => string.Equals(s.ServiceName, "SelsaRenDefragAgent", StringComparison.OrdinalIgnoreCase));
                // The service is matched by name without regard to case; when no service matches,
                // FirstOrDefault yields null and control goes to the not-installed branch below.
                if (controller != null)
                {
                    // A service that exists and is already Running gets no dialog at all, so the
                    // caller sees nothing for this exception.
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        if (
                            MetroMessage.Question(owner,
                                Properties.Resources.AgentNotRunning, MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                        {
                            try
                            {
                                // Start only sends the start request and returns without waiting
                                // for the Running state; any exception it throws is replaced by
                                // the fixed warning below.
                                controller.Start();
                            }
                            catch
                            {
                                MetroMessage.Warning(owner, "SelsaRen Defrag agent service cannot start.\n\n" +
                                            "Reinstall SelsaRen Defrag agent service", MessageBoxButtons.OK);
                            }
                        }
                    }
                }
                else
                {
                    if (
                        MetroMessage.Question(owner,
                            Properties.Resources.AgentNotInstalled, MessageBoxButtons.YesNo) ==
                        DialogResult.Yes)
                    {
                        AgentConnection agentConnectionForm = new AgentConnection(AgentConnection.FormDisplayMode.Tool);

                        // Cancelling the connection form ends the application after an info
                        // message; any other dialog result simply returns to the caller.
                        if (agentConnectionForm.ShowDialog() == DialogResult.Cancel)
                        {
                            MetroMessage.Info(owner, "SelsaRen Defrag will now close");
                            Application.Exit();
                        }
                    }
                }
            }
            else if (e is System.ServiceProcess.TimeoutException)
            {
                // Occurs if service cannot start in default period of time

                MetroMessage.Warning(owner, Properties.Resources.AgentNotStartInDefinedTime, MessageBoxButtons.OK);
            }
            else
            {
                // Fallback for every other type, including wrapped agent and fault exceptions,
                // which show their own message.
                MetroMessage.Warning(owner, e.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }
    }
}
